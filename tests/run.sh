#!/bin/sh
# Builds the program and its tests, then runs the tests under Mono (needs a display: xvfb-run -a).
set -e
cd "$(dirname "$0")/.."
dotnet build tests/SelbeRio.Tests -c Release -v q -nologo
MONO_IOMAP=all mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/SelbeRio.Tests/bin/Release/net48/SelbeRio.Tests.dll -noshadow "$@"
