#!/bin/bash
# Builds and starts the site with start.sh, drives each job with curl and reads the page, then stops the servers.
cd "$(dirname "$0")" && mkdir -p obj && rm -f obj/jar
bash start.sh > obj/start.log 2>&1 &
server=$!
trap 'kill $server' EXIT
u=http://127.0.0.1:8080/Home pass=0 fail=0
ok() { if "$@"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: test.sh line ${BASH_LINENO[-2]}"; fi; }
# check PATTERN CURL-ARGS...: the page that curl gets, with the session's cookies, matches PATTERN
page() { curl -s -m 120 -b obj/jar -c obj/jar "${@:2}" | grep -zqiE "$1"; }
check() { ok page "$@"; }
# id PATH PATTERN: the number that follows PATTERN on the page
id() { curl -s -m 120 $u/$1 | grep -o "$2[0-9]*" | grep -o '[0-9]*$'; }
for i in $(seq 150); do curl -s -o /dev/null $u/about && break; sleep 2; done

check 'name="search".*action="/Home/SaveFile"' $u/Index
for p in about Contact theatre; do check "name=\"search\".*<h1>$p" $u/$p; done

e=$$@test
check '<h1>Done' -d "Name=Ann&Email=$e&Password=pw&Address=A&Country=C&Gender=F" $u/SignUptodb
check 'Fill in every field' -d "Name=Ann&Email=$e" $u/SignUptodb
check '^true$' "$u/CheckUserEmail?Email=$e"
check '^false$' "$u/CheckUserEmail?Email=no$e"
check 'CheckUserEmail' $u/SignUp
check '<h1>Movie theatre' -d "email=$e&password=pw" $u/signInTodb
check '<h1>Wrong' -d "email=$e&password=no" $u/signInTodb
check '<h1>Done' -d "Name=Bo&Email=a$e&Password=pw&Address=A&Country=C&Gender=M&type=admin" $u/SignUptodb
check 'href="/Home/addUser"' -d "email=a$e&password=pw" $u/signInTodb
check 'action="/Home/SignUptodb"' $u/addUser
check "Ann $e" $u/Show
check '<h1>Done' $u/delete/$(id varifyUser "$e <a href=\"/Home/delete/")
check '^false$' "$u/CheckUserEmail?Email=$e"
check '<h1>Not found' $u/delete/0

echo "$pass passed, $fail failed"
[ $fail = 0 ]
