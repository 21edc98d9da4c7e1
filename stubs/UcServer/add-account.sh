#!/bin/bash
# Stand-in for the UC server's user administration: creates (or resets) one account on the
# prosody stand-in for both host names: add-account.sh user password
set -e
here="$(cd "$(dirname "$0")" && pwd)"
data=/tmp/ucserver-prosody
for host in 127.0.0.1 localhost; do
  printf '%s\n%s\n' "$2" "$2" | prosodyctl --config "$here/prosody.cfg.lua" adduser "$1@$host" >/dev/null 2>&1 \
    || printf '%s\n%s\n' "$2" "$2" | prosodyctl --config "$here/prosody.cfg.lua" passwd "$1@$host" >/dev/null
done
