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

-- offline keeps chat messages to a user who is not logged in until he logs in; groups gives every
-- user the rosters the UC server provisions (groups.txt, written by start-prosody.sh from users.txt).
modules_enabled = { "roster", "saslauth", "tls", "disco", "ping", "carbons", "private", "vcard", "groups" }
modules_disabled = { "s2s" }
groups_file = data .. "/groups.txt"
plugin_paths = { data .. "/plugins" }

certificates = data
ssl = { certificate = data .. "/localhost.crt", key = data .. "/localhost.key" }

VirtualHost "127.0.0.1"
VirtualHost "localhost"

-- The client's chat rooms are on chatrooms.<domain>.
Component "chatrooms.127.0.0.1" "muc"
	modules_enabled = { "muc_node_names" }
	muc_room_default_public = true
Component "chatrooms.localhost" "muc"
	modules_enabled = { "muc_node_names" }
	muc_room_default_public = true
