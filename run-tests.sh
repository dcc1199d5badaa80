#!/usr/bin/env bash
# Builds everything and runs the tests: starts the database stand-ins (stubs/), then `dotnet test` under Mono.
# TDS_PORT and TEST_DB (the stand-in's port and the tests' database) let several runs share the machine; arguments go to dotnet test.
set -euo pipefail
cd "$(dirname "$0")"
stubs/SqlServer/stop.sh >/dev/null 2>&1 || true
stubs/SqlServer/start.sh --fresh "${TEST_DB:-TESTE}" >/dev/null
if [ -x stubs/MariaDB/start.sh ]; then stubs/MariaDB/start.sh >/dev/null; fi
log=$(mktemp)
status=0
dotnet test tests/Tests.csproj "$@" 2>&1 | tee "$log" || status=$?
passed=$(grep -oE "Passed: +[0-9]+" "$log" | tail -1 | grep -oE "[0-9]+" || echo 0)
failed=$(grep -oE "Failed: +[0-9]+" "$log" | tail -1 | grep -oE "[0-9]+" || echo 0)
echo "tests: $passed passed, $failed failed"
exit $status
