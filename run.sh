#!/usr/bin/env bash
# Builds the site and serves it on 127.0.0.1:$PORT (default 8080): fastcgi-mono-server4 behind nginx.
# Mono restarts the application when any web.config below the root changes (AddSite writes one into each
# new site), which would end every session: MONO_MANAGED_WATCHER=disabled turns its file watcher off.
# Usage: ./run.sh [web root, default web/]. Ctrl-C stops both servers.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "${1:-$here/web}" && pwd)
port=${PORT:-8080}
dotnet build "$here/EvreTix.csproj" -nologo -v q -o "$root/bin"
tmp=$(mktemp -d)
sed -e "s|@PORT@|$port|g" -e "s|@ROOT@|$root|g" -e "s|@TMP@|$tmp|g" "$here/nginx.conf.in" > "$tmp/nginx.conf"
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$tmp"' EXIT
trap 'exit 130' INT TERM
MONO_IOMAP=all MONO_MANAGED_WATCHER=disabled fastcgi-mono-server4 --applications=/:"$root" --socket=unix:"$tmp/fastcgi.sock" &
nginx -e "$tmp/error.log" -c "$tmp/nginx.conf" -g 'daemon off;' &
echo "Serving $root on http://127.0.0.1:$port/"
wait -n
