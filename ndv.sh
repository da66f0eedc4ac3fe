#!/usr/bin/env bash
# Builds and hosts NDV: fastcgi-mono-server4 behind nginx, both on 127.0.0.1.
#   ./ndv.sh start   build, create the database if missing, start both, wait for the site
#   ./ndv.sh stop    stop both by their process ids
#   ./ndv.sh test    start, run the tests against the site, stop; fails when a test fails
set -e
cd "$(dirname "$0")"
PORT=8080                 # the site's address is http://127.0.0.1:$PORT/
FCGI=$((PORT + 1))        # fastcgi-mono-server4's port, only nginx talks to it
SITE=$PWD/src/NDV
RUN=$PWD/run
URL=http://127.0.0.1:$PORT/

start() {
  dotnet build "$SITE" -nologo -v q
  cp stubs/SQLite/System.Data.SQLite.dll.config "$SITE/bin/"
  [ -f "$SITE/App_Data/NDV.sqlite" ] || sqlite3 "$SITE/App_Data/NDV.sqlite" < "$SITE/App_Data/NDV.sql"
  mkdir -p "$RUN"
  fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:$FCGI > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  sed "s|@PORT@|$PORT|; s|@FCGI@|$FCGI|; s|@SITE@|$SITE|; s|@RUN@|$RUN|" nginx.conf > "$RUN/nginx.conf"
  nginx -c "$RUN/nginx.conf" > "$RUN/nginx.out" 2>&1 &
  for i in $(seq 120); do
    curl -sf -o /dev/null "$URL" && { echo "NDV is at $URL"; return; }
    sleep 1
  done
  echo "NDV did not answer at $URL; see $RUN/fastcgi.log" >&2; stop; return 1
}

stop() {
  for name in nginx fastcgi; do
    [ -f "$RUN/$name.pid" ] && kill "$(cat "$RUN/$name.pid")" 2>/dev/null || true
    rm -f "$RUN/$name.pid"
  done
}

case "$1" in
  start) start ;;
  stop) stop ;;
  test) start; trap stop EXIT; NDV_URL=$URL NDV_DB=$SITE/App_Data/NDV.sqlite dotnet test tests -nologo ;;
  *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
