#!/usr/bin/env bash
# Builds, then runs each job with -nq on folders made here and compares what it wrote.
cd "$(dirname "$0")" && dotnet build src -o bin -v q || exit 1
exe=$PWD/bin/BBLegendsLikerToMoveItMoveIt.exe pass=0 fail=0
cd "$(mktemp -d)" && mkdir o e s m ds dl do
check() { # job file expected options
  if MONO_IOMAP=all timeout 60 xvfb-run -a mono "$exe" -nq "${@:4}" && cmp -s "$2" <(printf "$3")
  then ((++pass)); else ((++fail)); echo "FAIL: $1"; fi
}
printf 'a "x" b "y"\nnone\nc "z"\n' > o/f
check Extract e/f 'x\ny\nz\n' -orig ./o -extractto ./e
printf 'X\nY\n' > s/f
check Merge m/f 'a "X" b "Y"\nnone\nc "z"\n' -orig ./o -mergestrs ./s -mergeoutput ./m
printf 'a\nb\nc\n' > ds/f; printf 'b\n' > dl/f
check Digi do/f 'a\nc\n' -digistrs ./ds -digiless ./dl -digioutput ./do
echo "$pass passed, $fail failed"
((fail == 0))
