#!/usr/bin/env bash
# Starts the stand-in IR flasher (Program.cs says what it answers) on one end of a socat
# pseudo-terminal pair whose other end is linked as DIR/COM<N>: the IR port that IRsoft opens when
# the settings (BelvevikSettings.ini beside the program) say IrSoftPort=N and the program runs in
# DIR. Mono opens a pseudo-terminal as a serial port only with ptyshim.so preloaded (ptyshim.c):
# start the program with LD_PRELOAD=<this folder>/ptyshim.so.
# Usage: stubs/IrFlasher/start.sh [N] [DIR]   (defaults: 1, the program's bin/Debug/net48)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
n=${1:-1}
dir=${2:-$here/../../bin/Debug/net48}
command -v socat >/dev/null || { apt-get update && apt-get install -y socat; }
gcc -shared -fPIC -O2 -o "$here/ptyshim.so" "$here/ptyshim.c" -ldl
dotnet build "$here/IrFlasher.csproj" -nologo -v q >/dev/null
mkdir -p "$dir"
link="$dir/COM$n"
flasher=$(mktemp -u /tmp/irflasher.XXXXXX)
socat pty,raw,echo=0,link="$link" pty,raw,echo=0,link="$flasher" &
pair=$!
stop() { trap - INT TERM EXIT; kill "$pair" 2>/dev/null; exit 0; }
trap stop INT TERM EXIT
for _ in $(seq 50); do [ -e "$flasher" ] && [ -e "$link" ] && break; sleep 0.1; done
echo "IR port: $link (IrSoftPort=$n); start the program with LD_PRELOAD=$here/ptyshim.so"
mono "$here/bin/Debug/net48/IrFlasher.exe" --port "$flasher"
