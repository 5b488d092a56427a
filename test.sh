#!/usr/bin/env bash
# Builds the program and the tests, then runs the tests under Mono in a virtual X display, with a
# settings folder of their own.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/PhotoPlay.Tests
export MONO_IOMAP=all XDG_CONFIG_HOME="$(mktemp -d)"
xvfb-run -a -s "-screen 0 1280x1024x24" mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/PhotoPlay.Tests/bin/Debug/net48/PhotoPlay.Tests.dll -parallel none
