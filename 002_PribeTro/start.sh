#!/usr/bin/env bash
# Starts PribeTro against the receiver stand-in: socat makes a pseudo-terminal pair, the receiver
# answers at its far end (type silent / answer / set KEY VALUE on this terminal), Parameters.xml
# points SerialCom at the near end, and PribeTro runs with the UART modem-lines stand-in loaded.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
log=$(mktemp)
for project in "$here/PribeTro.csproj" "$here/../stubs/Receiver/Receiver.csproj"; do
  dotnet build "$project" -nologo -v q > "$log" 2>&1 || { cat "$log"; exit 1; }
done
rm -f "$log"
bin="$here/bin/Debug/net48"
run="${PRIBETRO_RUN:-$HOME/.cache/pribetro}"
mkdir -p "$run/storage"

settings="${XDG_DATA_HOME:-$HOME/.local/share}/ZalnoLix/PribeTro Zenith15_25"
mkdir -p "$settings"
[ -f "$settings/Parameters.xml" ] || cp "$here/Parameters.xml" "$settings/Parameters.xml"
sed -i "s#<SerialCom>.*</SerialCom>#<SerialCom>$run/pc</SerialCom>#" "$settings/Parameters.xml"

rm -f "$run/pc" "$run/rx"
socat pty,raw,echo=0,link="$run/pc" pty,raw,echo=0,link="$run/rx" 2>/dev/null &
socat=$!
while [ ! -e "$run/pc" ] || [ ! -e "$run/rx" ]; do sleep 0.1; done
exec 3<&0
mono "$here/../stubs/Receiver/bin/Debug/net48/Receiver.exe" "$run/rx" "$run/storage" <&3 &
receiver=$!
trap 'kill $receiver $socat 2>/dev/null || true' EXIT

xvfb=""
[ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"
cd "$run"
MONO_IOMAP=all LD_PRELOAD="$bin/libmodemlines.so" $xvfb mono "$bin/PribeTro.exe"
