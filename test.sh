#!/bin/bash
cd "$(dirname "$0")" && mkdir -p obj && rm -f obj/jar
bash start.sh > obj/start.log 2>&1 &
trap "kill $!" EXIT
u=http://127.0.0.1:8080/Home pass=0 fail=0
ok() { if "$@"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: test.sh line ${BASH_LINENO[-2]}"; fi; }
# check PATTERN CURL-ARGS: the page matches it
page() { curl -s -m 120 -b obj/jar -c obj/jar "${@:2}" | grep -zqiE "$1"; }
check() { ok page "$@"; }
id() { curl -s -b obj/jar $u/$1 | grep -o "$2[0-9]*" | grep -o '[0-9]*$'; }
sql() { PGPASSWORD=theatre psql -h localhost -U theatre -qtAc "$1" theatre; }
for i in $(seq 150); do curl -sf -o /dev/null $u/about && break; sleep 2; done

check 'name="search".*action="/Home/SaveFile"' $u/Index
for p in about Contact theatre; do check "name=\"search\".*<h1>$p" $u/$p; done

e=$$@test f="Password=pw&Address=A&Country=C&Gender=F"
check Done -d "Name=Ann&Email=$e&$f" $u/SignUptodb
check 'Fill in every field' -d "Name=Ann&Email=$e" $u/SignUptodb
check '^true$' "$u/CheckUserEmail?Email=$e"
check CheckUserEmail $u/SignUp
check '<h1>Movie theatre' -d "email=$e&password=pw" $u/signInTodb
check '<h1>Sign in' -L $u/varifyUser
check Wrong -d "email=$e&password=no" $u/signInTodb
check Done -d "Name=Bo&Email=a$e&$f" $u/SignUptodb
sql "UPDATE \"Users\" SET type='admin' WHERE \"Email\"='a$e'"
check '/Home/addUser' -d "email=a$e&password=pw" $u/signInTodb
check '/Home/SignUptodb' $u/addUser
check "Ann $e" $u/Show
check Done $u/delete/$(id varifyUser "$e <a href=\"/Home/delete/")
check '^false$' "$u/CheckUserEmail?Email=$e"
check 'Not found' $u/delete/0

m=Movie$$
check Done -d "Name=${m}a&Rating=2" $u/addMovie
check Done -d "Name=${m}b&Rating=9" $u/addMovie
check "${m}b 9.*${m}a 2" $u/ShowAll
a=$(id ShowAll "${m}a 2 <a href=\"/Home/delMovie/")
check "showMovi/[0-9]*\">${m}b<.*showMovi/$a\">${m}a<" $u/top
check "<h1>${m}a.*\"movieId\" value=\"$a\"" $u/showMovi/$a
check 'Not found' $u/showMovi/0
check "<h1>${m}b" "$u/search?search=${m}b"
check 'Not found' "$u/search?search=none$$"
check 'Thank you' -d "movieId=$a&Comment1=Good$$" $u/rate
ok grep -q "|$(id varifyUser "a$e <a href=\"/Home/delete/")|$a|Good$$" <(sql 'TABLE "Comments"')
check Done $u/delMovie/$a
check 'Not found' $u/delMovie/$a
rm obj/jar
check 'Sign in' -L -d "movieId=$a&Comment1=Good" $u/rate
check '<h1>Movie theatre' -L -F "files=@test.sh;filename=$$.txt" $u/SaveFile
ok cmp test.sh Files/$$.txt
rm -f Files/$$.txt

echo "$pass passed, $fail failed"
[ $fail = 0 ]
