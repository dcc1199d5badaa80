#!/bin/bash
# Stand-in for Microsoft SQL Server (which can't be had on this machine): TDS in front of PostgreSQL 15.
# Starts PostgreSQL, builds and starts the stand-in on 127.0.0.1:$TDS_PORT (default 14330), and creates the databases
# named as arguments, or read from a GerenteRural.xml (DB_Name value attributes). --fresh drops and recreates them.
# Usage: start.sh [--fresh] [--port N] [DBNAME... | path/GerenteRural.xml...]
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
PORT=${TDS_PORT:-14330}; FRESH=0; DBS=""
PGPASS=${PG_PASSWORD:-tds-standin}
while [ $# -gt 0 ]; do
  case "$1" in
    --fresh) FRESH=1 ;;
    --port) shift; PORT=$1 ;;
    *.xml) DBS="$DBS $(grep -o '<DB_Name[^>]*value="[^"]*"' "$1" | sed 's/.*value="\([^"]*\)"/\1/')" ;;
    *) DBS="$DBS $1" ;;
  esac
  shift
done
PIDFILE=/tmp/tds-standin-$PORT.pid; LOG=/tmp/tds-standin-$PORT.log

# PostgreSQL 15 (Debian cluster 15/main), password for the postgres superuser
if ! pg_lsclusters -h | awk '$1==15 && $2=="main"' | grep -q online; then pg_ctlcluster 15 main start; fi
i=0; until su postgres -c "psql -qAtc 'select 1'" >/dev/null 2>&1; do i=$((i+1)); [ $i -gt 60 ] && { echo "PostgreSQL does not answer" >&2; exit 1; }; sleep 0.5; done
su postgres -c "psql -qAtc \"ALTER USER postgres PASSWORD '$PGPASS'\"" >/dev/null

# build and start the stand-in
if [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; then
  echo "stand-in already running (pid $(cat "$PIDFILE"))"
else
  dotnet build "$HERE/SqlServerStandIn.csproj" -c Release -v q -nologo >/tmp/tds-standin-build.log 2>&1 || { cat /tmp/tds-standin-build.log >&2; exit 1; }
  DLL=$(find "$HERE/bin/Release" "$HERE/../../.slots" -path "*SqlServerStandIn*" -name SqlServerStandIn.dll 2>/dev/null | xargs ls -t 2>/dev/null | head -1)
  PG_CONN="Host=127.0.0.1;Username=postgres;Password=$PGPASS;Include Error Detail=true" nohup dotnet "$DLL" "$PORT" >"$LOG" 2>&1 &
  echo $! >"$PIDFILE"
  i=0; until (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; do
    i=$((i+1)); [ $i -gt 120 ] && { echo "stand-in did not start, see $LOG" >&2; exit 1; }
    kill -0 "$(cat "$PIDFILE")" 2>/dev/null || { cat "$LOG" >&2; exit 1; }
    sleep 0.25
  done
  echo "SQL Server stand-in on 127.0.0.1:$PORT (pid $(cat "$PIDFILE"), log $LOG)"
fi

# databases (lower-case names in PostgreSQL); the stand-in sets each up at its first login
for db in $DBS; do
  name=$(echo "$db" | tr 'A-Z' 'a-z')
  if [ $FRESH = 1 ]; then su postgres -c "psql -qAtc 'DROP DATABASE IF EXISTS \"$name\" WITH (FORCE)'" >/dev/null 2>&1; fi
  su postgres -c "psql -qAtc \"SELECT 1 FROM pg_database WHERE datname = '$name'\"" | grep -q 1 || su postgres -c "psql -qAtc 'CREATE DATABASE \"$name\"'" >/dev/null
  echo "database $db ready"
done
