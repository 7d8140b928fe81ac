#!/usr/bin/env bash
# Starts the site: builds, lays out the site folder, creates the database when missing, and serves
# it with fastcgi-mono-server4 behind nginx on 127.0.0.1. `./start.sh stop` stops it.
#   PORT      the address's port (default 8080)
#   SITE_DIR  where the site is laid out (default .site/ beside this script)
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
PORT=${PORT:-8080}
SITE=${SITE_DIR:-$ROOT/.site}
mkdir -p "$SITE"
SITE=$(cd "$SITE" && pwd)

stop() {
  [ -f "$SITE/nginx.pid" ] && nginx -p "$SITE/" -c "$SITE/nginx.conf" -s stop 2>/dev/null || true
  [ -f "$SITE/fastcgi.pid" ] && kill "$(cat "$SITE/fastcgi.pid")" 2>/dev/null || true
  rm -f "$SITE/nginx.pid" "$SITE/fastcgi.pid"
}
if [ "${1:-}" = "stop" ]; then stop; echo "stopped"; exit 0; fi
stop

dotnet build src/LanraVexNews.csproj -nologo -v q
mkdir -p "$SITE/bin" "$SITE/App_Data" "$SITE/logs" "$SITE/tmp"
cp -r web/. "$SITE/"
cp src/bin/Debug/net48/*.dll "$SITE/bin/"
[ -d node_modules ] || npm ci --no-audit --no-fund --silent
LIB="$SITE/DesktopModules/LanraVexNews/Library"
mkdir -p "$LIB/js" "$LIB/plugins/jquery.ui"
cp node_modules/jquery/dist/jquery.min.js node_modules/jquery-ui-dist/jquery-ui.min.js "$LIB/js/"
cp node_modules/jquery-ui-dist/jquery-ui.min.css "$LIB/plugins/jquery.ui/"
shopt -s nullglob
cat stubs/DotNetNuke/Schema.sql src/Schema/*.sql | sqlite3 "$SITE/App_Data/site.db"

FCGI_PORT=$((PORT + 1000))
cat > "$SITE/nginx.conf" <<CONF
pid $SITE/nginx.pid;
error_log $SITE/logs/nginx-error.log;
events {}
http {
  access_log off;
  client_body_temp_path $SITE/tmp/body;
  fastcgi_temp_path $SITE/tmp/fastcgi;
  proxy_temp_path $SITE/tmp/proxy;
  uwsgi_temp_path $SITE/tmp/uwsgi;
  scgi_temp_path $SITE/tmp/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_index Default.aspx;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$FCGI_PORT \
  /logfile="$SITE/logs/fastcgi.log" /loglevels=Standard > "$SITE/logs/fastcgi.out" 2>&1 &
echo $! > "$SITE/fastcgi.pid"
nginx -p "$SITE/" -c "$SITE/nginx.conf"
echo "http://127.0.0.1:$PORT/Default.aspx"
