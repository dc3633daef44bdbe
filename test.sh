#!/usr/bin/env bash
# Builds the solution, then runs every test under Mono in a virtual display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ZenviVioAccessBridge.slnx -c Release -nologo -v q -clp:ErrorsOnly
runner="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
MONO_IOMAP=all xvfb-run -a mono --debug "$runner" tests/bin/Release/net48/ZenviVioAccessBridge.Tests.dll -parallel none "$@"
