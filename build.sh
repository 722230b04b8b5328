#!/usr/bin/env bash
# Installs what is missing, then builds and runs every test (./build.sh test) or starts the
# example (./build.sh example).
set -euo pipefail
cd "$(dirname "$0")"

missing=""
for package in mono-devel xvfb xauth libgdiplus fonts-dejavu-core; do
  dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
  apt-get update
  apt-get install -y $missing
fi

case "${1:-test}" in
  test)
    dotnet build tests/CustomCalendarControls.Tests.csproj -c Release
    runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    status=0
    xvfb-run -a -s "-screen 0 1600x1200x24" mono "$runner" tests/bin/Release/net48/CustomCalendarControls.Tests.dll \
      | tee tests/bin/result.txt || status=$?
    # The runner's summary, as the plain "N passed, N failed" line.
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' tests/bin/result.txt \
      | awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
    exit $status
    ;;
  example)
    dotnet build example/Example.csproj -c Release
    if [ -n "${DISPLAY:-}" ]; then
      mono example/bin/Release/net48/Example.exe
    else
      xvfb-run -a mono example/bin/Release/net48/Example.exe
    fi
    ;;
esac
