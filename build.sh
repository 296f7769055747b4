#!/usr/bin/env bash
# Installs what is missing (mono-complete, xvfb, libgdiplus, openbox), builds both parts and the tests,
# and runs the tests under xvfb-run with openbox as window manager, as on a desktop, and Mono. Last line: "N passed, N failed".
set -e
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb xauth"
ls /usr/lib/libgdiplus.so* /usr/lib/*/libgdiplus.so* >/dev/null 2>&1 || need="$need libgdiplus"
command -v cc >/dev/null || need="$need gcc"
command -v openbox >/dev/null || need="$need openbox"
if [ -n "$need" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need >/dev/null
fi
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
set +e
MONO_IOMAP=all xvfb-run -a bash -c 'openbox >/dev/null 2>&1 & sleep 1; exec "$@"' _ mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/bin/Debug/net48/DRARELOR.Channel.Tests.dll -noshadow -parallel none -xml tests/bin/results.xml "$@"
rc=$?
set -e
passed=$(grep -o 'passed="[0-9]*"' tests/bin/results.xml 2>/dev/null | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' tests/bin/results.xml 2>/dev/null | head -1 | grep -o '[0-9]*')
echo "${passed:-0} passed, ${failed:-0} failed"
[ "$rc" = 0 ] && [ -n "$passed" ] && [ "${failed:-0}" = 0 ]
