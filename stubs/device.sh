#!/bin/sh
# Stand-in for the controller on the serial line: a pseudo-terminal linked as COM<n> (default
# COM1) in the current folder, whose other side answers every line with the same line (an echo
# of the command). Runs until it is ended.
exec socat PTY,link=COM${1:-1},raw,echo=0 EXEC:cat
