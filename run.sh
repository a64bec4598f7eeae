#!/bin/sh
# Builds the program and the INI stand-in (stubs/), then starts the program from out/ under Mono.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/libkernel32.so stubs/kernel32.c
dotnet build src -o out
cd out
MONO_IOMAP=all LD_LIBRARY_PATH="$PWD/../stubs" mono PURP_SupportSoft.exe
