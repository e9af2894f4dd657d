#!/usr/bin/env bash
# Builds RegisterDll with the converter library's stand-in and runs it.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
log=$(mktemp)
dotnet build "$here/RegisterDll.csproj" -nologo -v q > "$log" 2>&1 || { cat "$log"; exit 1; }
rm -f "$log"
cd "$here/bin/Debug/net48"
exec mono RegisterDll.exe "$@"
