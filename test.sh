#!/usr/bin/env bash
# Builds both programs, the stand-ins and the tests, then runs the tests under Xvfb with the
# UART modem-lines stand-in preloaded (Mono's SerialPort needs it on a pseudo-terminal).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/PribeTro.Tests/PribeTro.Tests.csproj -nologo -v q
export MONO_IOMAP=all
export LD_PRELOAD="$PWD/tests/PribeTro.Tests/bin/Debug/net48/libmodemlines.so"
xvfb-run -a dotnet test tests/PribeTro.Tests/PribeTro.Tests.csproj --no-build "$@"
