#!/usr/bin/env bash
# Builds everything and runs all tests, with the API stand-in started for them on 127.0.0.1:5080.
set -euo pipefail
cd "$(dirname "$0")/.."
source .ci/host.sh

dotnet build LocalSyviNex.sln -nologo -v q

dotnet stubs/ApiServer/bin/Debug/net10.0/ApiServer.dll --urls http://127.0.0.1:5080 > "${TMPDIR:-/tmp}/api-stand-in.log" 2>&1 &
api=$!
trap 'kill $api' EXIT
for _ in $(seq 60); do curl -s -o /dev/null http://127.0.0.1:5080/ && break; sleep 0.5; done

saida="${TMPDIR:-/tmp}/xunit-saida.txt"
set +e
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow 2>&1 \
  | grep -v '^ALSA lib' | tee "$saida"
status=${PIPESTATUS[0]}
set -e
# The plain closing line: N passed, N failed, N skipped.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$saida" \
  | awk '{ printf "xunit: %d passed, %d failed, %d skipped\n", $1 - $2 - $3 - $4, $2 + $3, $4 }'
exit $status
