-- Stand-in for the UC server's XMPP server: Debian's prosody, run as a normal process on 127.0.0.1
-- for the UCI requests (XML-RPC over XMPP) and chat. start-prosody.sh starts it with this file.
local data = "/tmp/ucserver-prosody"

run_as_root = true
daemonize = false
data_path = data
pidfile = data .. "/prosody.pid"
log = { info = data .. "/prosody.log", error = data .. "/prosody.err" }

interfaces = { "127.0.0.1" }
local_interfaces = { "127.0.0.1" }
c2s_ports = { 5222 }
c2s_require_encryption = false
allow_unencrypted_plain_auth = true
authentication = "internal_plain"
storage = "internal"
allow_registration = false

modules_enabled = { "roster", "saslauth", "tls", "disco", "ping", "carbons", "private", "vcard" }
modules_disabled = { "s2s", "offline" }

certificates = data
ssl = { certificate = data .. "/localhost.crt", key = data .. "/localhost.key" }

VirtualHost "127.0.0.1"
VirtualHost "localhost"

Component "conference.127.0.0.1" "muc"
	muc_room_default_public = true
Component "conference.localhost" "muc"
	muc_room_default_public = true
