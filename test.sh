#!/usr/bin/env bash
# Builds the program, runs it as a user would and checks the order of its lines.
set -u
cd "$(dirname "$0")"
dotnet build -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }
out=$(mktemp)
trap 'rm -f "$out"' EXIT
# Enter is sent once the third worker has released the lock, or after 60 s.
(for i in $(seq 600); do
  [ "$(grep -c 'Release Lock' "$out")" -ge 3 ] && break
  sleep 0.1
done; echo) | dotnet run --no-build >"$out"
code=${PIPESTATUS[1]}
cat "$out"
pass=0 fail=0
check() { if eval "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }
at() { grep -nxF "$1" "$out" | head -1 | cut -d: -f1; }
p=$(at PulseAll)
check "exit code 0" "[ $code = 0 ]"
for n in Eins Zwei Drei; do
  e=$(at "$n: Enter") g=$(at "$n: Got Lock, Enter Wait") w=$(at "$n: End Wait") r=$(at "$n: Release Lock")
  check "$n waits before PulseAll" "(( e && e < g && g < p ))"
  check "$n wakes after PulseAll and releases at once" "(( p && p < w && r == w + 1 ))"
done
echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
