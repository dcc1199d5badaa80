#!/bin/bash
# Stand-in for Microsoft SQL Server (which can't be had on this machine): stops the TDS stand-in started by start.sh
# (PostgreSQL is left running). Usage: stop.sh [--port N]
PORT=${TDS_PORT:-14330}; [ "$1" = "--port" ] && PORT=$2
PIDFILE=/tmp/tds-standin-$PORT.pid
if [ -f "$PIDFILE" ]; then kill "$(cat "$PIDFILE")" 2>/dev/null; rm -f "$PIDFILE"; echo "stand-in stopped"; else echo "stand-in not running"; fi
