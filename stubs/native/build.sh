#!/bin/bash
# Builds every device stand-in stubs/native/<Name>.c into <out>/lib<Name>.so (and lib<name>.so where
# the code imports the library in lower case, e.g. kernel32.dll).
set -e
out="$1"; here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$out"
for f in "$here"/*.c; do
  [ -e "$f" ] || continue
  n="$(basename "$f" .c)"
  gcc -shared -fPIC -O2 -Wall -o "$out/lib$n.so" "$f" -lm
  l="$(echo "$n" | tr 'A-Z' 'a-z')"
  [ "$l" = "$n" ] || cp "$out/lib$n.so" "$out/lib$l.so"
done
