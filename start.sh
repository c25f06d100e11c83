#!/bin/bash
cd "$(dirname "$0")" && dotnet build -v q -nologo || exit 1
service postgresql start
su postgres -c "createuser theatre; createdb -O theatre theatre; psql -qc \"ALTER ROLE theatre PASSWORD 'theatre'\"" 2>/dev/null
PGPASSWORD=theatre psql -qh localhost -U theatre -f src/Models/Database1.sql theatre
trap 'kill $(jobs -p)' EXIT
fastcgi-mono-server4 /applications=/:$PWD /socket=tcp:127.0.0.1:9000 > obj/fastcgi.log 2>&1 &
nginx -c $PWD/nginx.conf -p $PWD/ > obj/nginx.log 2>&1 &
wait
