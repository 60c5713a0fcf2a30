#!/usr/bin/env bash
# Serves the site built in src/bin on http://127.0.0.1:$PORT/ (default 8080): Mono's FastCGI
# server on the next port, behind nginx. Runs in the foreground; Ctrl-C or a signal stops both.
set -eu
root=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
fcgi_port=$((port + 1))
run=$(mktemp -d)
chmod 755 "$run"
mkdir "$run/tmp"
sed -e "s|@PORT@|$port|; s|@FCGI_PORT@|$fcgi_port|; s|@SRC@|$root/src|" "$root/nginx.conf" > "$run/nginx.conf"
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:$fcgi_port &
nginx -p "$run" -c "$run/nginx.conf" -g 'daemon off;' &
echo "Serving http://127.0.0.1:$port/"
wait -n
