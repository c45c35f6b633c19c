#!/usr/bin/env bash
# Installs what is missing, builds every project and runs every test under mono inside Xvfb.
# The last line printed is "N passed, N failed"; the exit code is non-zero when a test fails.
set -eo pipefail
cd "$(dirname "$0")"
bash install-deps.sh
dotnet build Zones.sln -c Release
RUNNER="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
ASSEMBLIES=$(ls tests/*/bin/Release/*.Tests.dll)
set +e
xvfb-run -a mono "$RUNNER" $ASSEMBLIES -noshadow -parallel none | tee test-output.log
rc=${PIPESTATUS[0]}
set -e
total=$(grep -E "^=== TEST EXECUTION SUMMARY|Total:" test-output.log | grep -oE "Total: *[0-9]+" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE "Failed: *[0-9]+" test-output.log | awk '{s+=$2} END {print s+0}')
errors=$(grep -oE "Errors: *[0-9]+" test-output.log | awk '{s+=$2} END {print s+0}')
echo "$((total - failed)) passed, $((failed + errors)) failed"
[ "$rc" = 0 ] && [ "$failed" = 0 ] && [ "$errors" = 0 ]
