#!/usr/bin/env bash
# Builds every part, then runs all the tests under Mono and Xvfb, with HKLM (MONO_REGISTRY_PATH)
# and HKCU ($HOME/.mono/registry) in a new temporary folder.
set -u
cd "$(dirname "$0")/.." || exit 2
dotnet build Framework.slnx -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
reg=$(mktemp -d)
out="$reg/xunit.log"
HOME="$reg" MONO_REGISTRY_PATH="$reg/hklm" MONO_IOMAP=all \
  xvfb-run -a -s "-screen 0 1280x800x24" mono "$runner" "$PWD/bin/Framework.Tests.dll" -noshadow -parallel none 2>&1 | tee "$out"
status=${PIPESTATUS[0]}
# The plain closing line: N passed, N failed
summary=$(grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$out" | tail -n 1)
if [ -n "$summary" ]; then
  set -- $(echo "$summary" | grep -oE '[0-9]+')
  echo "$(($1 - $2 - $3 - $4)) passed, $(($2 + $3)) failed, $4 skipped"
fi
rm -rf "$reg"
exit "$status"
