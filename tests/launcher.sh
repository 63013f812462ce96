#!/bin/bash
# Runs the built launcher with mono on a copy of the stand-in install in stubs/.
cd "$(dirname "$0")/.."
pass=0 fail=0
check() { if [ "$1" = 0 ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAILED: $2"; fi; }
fresh() { rm -rf "$tmp"; tmp=$(mktemp -d); cp -a stubs/. "$tmp"; }

fresh
out=$(mono "$tmp/Sila/SilaLauncher.exe"); code=$?
[ $code = 0 ] && [ "$out" = "pwsh in $tmp/Sila: -NoLogo -NoProfile -STA -ExecutionPolicy Bypass -File $tmp/Sila/app/SILACommandCenter.ps1" ]
check $? "a complete install starts the app script (exit $code, saw: $out)"

for f in .sila-install-state.txt runtime/pwsh/pwsh.exe app/SILACommandCenter.ps1 ../Ollama/ollama.exe runtime/python/python.exe; do
  fresh; rm "$tmp/Sila/$f"
  mono "$tmp/Sila/SilaLauncher.exe" > "$tmp/out" & pid=$!
  win=$(timeout 30 xdotool search --sync --onlyvisible --name '^SILA$' | head -n 1)
  [ -n "$win" ] && xdotool windowfocus --sync "$win" key Return
  timeout 10 tail --pid=$pid -f /dev/null || kill $pid
  wait $pid; code=$?
  [ -n "$win" ] && [ $code = 1 ] && [ ! -s "$tmp/out" ]
  check $? "without $f the dialog shows and nothing starts (exit $code)"
done
rm -rf "$tmp"
echo "$pass passed, $fail failed"
[ $fail = 0 ]
