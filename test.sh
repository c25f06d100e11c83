#!/bin/bash
# Builds and starts the site with start.sh, drives each job with curl and reads the page, then stops the servers.
cd "$(dirname "$0")" && mkdir -p obj && rm -f obj/jar
bash start.sh > obj/start.log 2>&1 &
server=$!
trap 'kill $server' EXIT
u=http://127.0.0.1:8080/Home pass=0 fail=0
# check NAME PATTERN CURL-ARGS...: the page that curl gets must match PATTERN
check() {
  if curl -s -m 120 -b obj/jar -c obj/jar "${@:3}" | grep -zqiE "$2"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi
}
for i in $(seq 150); do curl -s -o /dev/null $u/about && break; sleep 2; done

check "Index in the layout" 'name="search".*action="/Home/SaveFile"' $u/Index
for p in about Contact theatre; do check "$p in the layout" "name=\"search\".*<h1>$p" $u/$p; done

echo "$pass passed, $fail failed"
[ $fail = 0 ]
