#!/usr/bin/env bash
# Start with the jig stand-in: builds the program, the stand-in (JigStandIn.cs) and the modem-line
# library (modemlines.c), runs the stand-in behind a pseudo-terminal that Mono lists as the port
# /dev/ttyS99, then the program with that library preloaded. Needs root for the link in /dev.
set -e
cd "$(dirname "$0")/.."
out=src/bin/jig
mkdir -p $out
dotnet build src -c Release -o $out -v q -nologo
mcs -nologo -out:$out/JigStandIn.exe stubs/JigStandIn.cs
gcc -shared -fPIC -o $out/modemlines.so stubs/modemlines.c -ldl
socat PTY,link=/dev/ttyS99,raw,echo=0 EXEC:"mono $out/JigStandIn.exe" &
trap 'kill $!' EXIT
while [ ! -e /dev/ttyS99 ]; do sleep 0.1; done
LD_PRELOAD=$PWD/$out/modemlines.so mono $out/UnitedUI.exe
