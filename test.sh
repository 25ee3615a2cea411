#!/usr/bin/env bash
# Builds the whole suite and runs every test project under Mono (inside xvfb-run when there is
# no display). The last line it prints is "N passed, N failed"; it exits non-zero on any failure.
set -uo pipefail
cd "$(dirname "$0")"
if [ -z "${DISPLAY:-}" ]; then exec xvfb-run -a -s "-screen 0 1280x1024x24" bash "$0" "$@"; fi
export MONO_IOMAP=all
# Mono's file dialogs open in the desktop folder, which a new machine has not; without it they stop at a warning
mkdir -p "$HOME/Desktop"
dotnet build ExportTaxRefund.sln -nologo -v q -clp:ErrorsOnly || { echo "0 passed, 1 failed"; exit 1; }
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net472"
passed=0; failed=0
for dll in tests/*/bin/Debug/*.Tests.dll; do
  log=$(mktemp)
  # The runner is copied beside each test assembly: Application.StartupPath, where the programs
  # keep Configuration.XML and their data, is then the test's own folder.
  # The tests run in the runner's own AppDomain, whose config is the test assembly's: Mono aborts the threads of an
  # AppDomain it unloads, and an abort inside its timer thread now and then ended or hung the run after the tests.
  cp "$runner"/xunit.console.exe* "$runner"/*.dll "$(dirname "$dll")/"
  [ -f "$dll.config" ] && cp "$dll.config" "$(dirname "$dll")/xunit.console.exe.config"
  (cd "$(dirname "$dll")" && timeout 600 mono xunit.console.exe "$(basename "$dll")" -parallel none -noshadow -noappdomain) 2>&1 | tee "$log"
  line=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" "$log" | tail -1)
  if [ -z "$line" ]; then failed=$((failed + 1)); echo "!! $dll did not finish"; continue; fi
  read -r total errors fails skipped <<<"$(echo "$line" | sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/')"
  passed=$((passed + total - errors - fails - skipped)); failed=$((failed + errors + fails))
  rm -f "$log"
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
