#!/usr/bin/env bash
# Installs what is missing, then builds and runs every test (./build.sh test) or starts the
# example (./build.sh example).
set -euo pipefail
cd "$(dirname "$0")"

missing=""
for package in mono-devel xvfb libgdiplus fonts-dejavu-core; do
  dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
  apt-get update
  apt-get install -y $missing
fi

# Windows need a display: without one, a virtual one is started for this run. Xvfb writes its
# display number to the file once it takes connections; -noreset keeps it from dropping new
# connections while it resets after a client leaves.
if [ -z "${DISPLAY:-}" ]; then
  display_file=$(mktemp)
  Xvfb -displayfd 3 -screen 0 1600x1200x24 -nolisten tcp -noreset 3>"$display_file" 2>/dev/null &
  xvfb_pid=$!
  trap 'kill $xvfb_pid 2>/dev/null; rm -f "$display_file"' EXIT
  for _ in $(seq 100); do [ -s "$display_file" ] && break; sleep 0.1; done
  export DISPLAY=":$(cat "$display_file")"
fi

case "${1:-test}" in
  test)
    dotnet build tests/CustomCalendarControls.Tests.csproj -c Release
    runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    status=0
    mono "$runner" tests/bin/Release/net48/CustomCalendarControls.Tests.dll \
      | tee tests/bin/result.txt || status=$?
    # The runner's summary, as the plain "N passed, N failed" line.
    sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' tests/bin/result.txt \
      | awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
    exit $status
    ;;
  example)
    dotnet build example/Example.csproj -c Release
    mono example/bin/Release/net48/Example.exe
    ;;
esac
