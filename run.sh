#!/bin/sh
# Builds the program and the stand-ins (stubs/), starts the device stand-in as COM1 in out/, then
# the program there under Mono; the device stand-in ends when the program ends.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/libkernel32.so stubs/kernel32.c
gcc -shared -fPIC -o stubs/libmodemlines.so stubs/modemlines.c -ldl
dotnet build src -o out
cd out
sh ../stubs/device.sh 1 &
nDevice=$!
trap 'kill $nDevice' EXIT
sleep 1
MONO_IOMAP=all LD_LIBRARY_PATH="$PWD/../stubs" LD_PRELOAD="$PWD/../stubs/libmodemlines.so" mono PURP_SupportSoft.exe
