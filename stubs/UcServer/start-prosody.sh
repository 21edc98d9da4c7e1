#!/bin/bash
# Stand-in for the UC server's XMPP server: starts Debian's prosody with prosody.cfg.lua on
# 127.0.0.1:5222 (data in /tmp/ucserver-prosody) unless it runs already, makes a self-signed
# certificate for STARTTLS and creates the accounts given as user:password arguments
# (default: the UCI server account and the users of users.txt).
set -e
here="$(cd "$(dirname "$0")" && pwd)"
data=/tmp/ucserver-prosody
mkdir -p "$data"
cfg="$here/prosody.cfg.lua"
if [ ! -f "$data/localhost.crt" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost \
    -keyout "$data/localhost.key" -out "$data/localhost.crt" 2>/dev/null
fi
# The rosters the UC server provisions (prosody's mod_groups, read when prosody starts): every user
# and the server account in the group "Users" (so the server sees each user's presence), and each
# queue of users.txt as a group of its members.
{
  echo "[Users]"
  echo "cyteren.xmpp.uci@127.0.0.1=UC server"
  grep -vE '^(#|queue:|permissions:|trunk:|$)' "$here/users.txt" | awk -F: '{ print $1 "@127.0.0.1=" $4 }'
  grep '^queue:' "$here/users.txt" | while IFS=: read -r _ number name members; do
    echo "[$name]"
    for login in ${members//,/ }; do echo "$login@127.0.0.1=$(grep "^$login:" "$here/users.txt" | cut -d: -f4)"; done
  done
} >"$data/groups.txt"
mkdir -p "$data/plugins" && cp "$here/mod_muc_node_names.lua" "$data/plugins/"
if ! (prosodyctl --config "$cfg" status >/dev/null 2>&1 && [ -s "$data/prosody.pid" ] && kill -0 "$(cat "$data/prosody.pid")" 2>/dev/null); then
  # Debian's package may have started its own prosody on port 5222: that one has other hosts and accounts.
  (service prosody stop || true) >/dev/null 2>&1
  nohup prosody --config "$cfg" >"$data/console.log" 2>&1 &
  for i in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/5222) 2>/dev/null && break
    sleep 0.2
  done
fi
if [ $# -eq 0 ]; then
  # The UC server stand-in's users (users.txt: loginId:password:...) log in as UCI-<loginId> for UCI
  # and as <loginId> for chat.
  set -- cyteren.xmpp.uci:uciserver
  while IFS=: read -r login password rest; do
    case "$login" in ''|'#'*|queue|permissions|trunk) continue ;; esac
    set -- "$@" "UCI-$login:$password" "$login:$password"
  done <"$here/users.txt"
fi
for account in "$@"; do
  bash "$here/add-account.sh" "${account%%:*}" "${account#*:}"
done
