#!/usr/bin/env bash
# Stand-in for the SQL Server that the code was written for: makes PostgreSQL ready on
# 127.0.0.1:5432 with the database persons and PersonsModel.sql, for the tests and the program.
# PostgreSQL refuses to run as root, so it runs as the postgres user.
set -e
data=/var/tmp/backend-pg
if ! pg_isready -q -h 127.0.0.1; then
    [ -d $data ] || { install -d -o postgres $data; runuser -u postgres -- initdb -A trust -D $data >/dev/null; }
    runuser -u postgres -- pg_ctl -D $data -l $data/log -o "-h 127.0.0.1 -k /tmp" -w start >/dev/null
fi
if ! psql -h 127.0.0.1 -U postgres -Atc "SELECT 1 FROM pg_database WHERE datname = 'persons'" | grep -q 1; then
    createdb -h 127.0.0.1 -U postgres persons
    psql -h 127.0.0.1 -U postgres -d persons -q -f "$(dirname "$0")/../src/Repositories/PersonsModel.sql"
fi
