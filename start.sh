#!/bin/bash
# Installs what the site needs, starts PostgreSQL, loads db/schema.sql, builds the site and serves it
# with fastcgi-mono-server4 behind nginx on http://127.0.0.1:$PORT/.
# "start.sh test" starts the site on a fresh database, then runs the tests.
set -e
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9081}

if ! command -v mono >/dev/null || ! command -v fastcgi-mono-server4 >/dev/null ||
   ! command -v nginx >/dev/null || ! command -v pg_ctlcluster >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx postgresql
fi

# A machine restored from a snapshot may keep the socket lock file of a server that no longer runs.
pg_isready -q -h /var/run/postgresql || rm -f /var/run/postgresql/.s.PGSQL.*
service postgresql start
psql_admin() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
[ "$(psql_admin -c "SELECT 1 FROM pg_roles WHERE rolname = 'dms'")" = 1 ] ||
    psql_admin -c "CREATE ROLE dms LOGIN PASSWORD 'dms'"
[ "$1" != test ] || psql_admin -c "DROP DATABASE IF EXISTS dms WITH (FORCE)"
[ "$(psql_admin -c "SELECT 1 FROM pg_database WHERE datname = 'dms'")" = 1 ] ||
    psql_admin -c "CREATE DATABASE dms OWNER dms"
PGPASSWORD=dms psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U dms -d dms -f db/schema.sql

dotnet build src/DMS.csproj

pkill -f "fastcgi-mono-server4.exe .*/socket=tcp:127.0.0.1:$FASTCGI_PORT" && sleep 1
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:$FASTCGI_PORT \
    > /tmp/dms-fastcgi.log 2>&1 &
sed "s|@PORT@|$PORT|; s|@SITE@|$PWD/src|; s|@FASTCGI_PORT@|$FASTCGI_PORT|" nginx/dms.conf > /etc/nginx/conf.d/dms.conf
# Reload only a running nginx: a pid file kept from a snapshot may name another process.
if pgrep -x nginx >/dev/null; then nginx -s reload; else nginx; fi

# Mono compiles each page on its first request, which takes some seconds.
for i in $(seq 60); do
    curl -sf -o /dev/null http://127.0.0.1:$PORT/Default.aspx && break
    sleep 2
done
echo "The site is at http://127.0.0.1:$PORT/Default.aspx"

[ "$1" != test ] || exec dotnet test tests
