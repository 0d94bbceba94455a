#!/usr/bin/env bash
# Starts the local PostgreSQL cluster if it is down and (re)creates the database "esport"
# from the scripts of db/ (schema first, then the settings rows), owned by the role "esport".
set -euo pipefail
cd "$(dirname "$0")"
if ! pg_lsclusters -h | grep -q online; then
  pg_ctlcluster "$(pg_lsclusters -h | awk 'NR==1{print $1}')" main start
fi
psql_su() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_su "-c \"DO \\\$\\\$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname='esport') THEN CREATE ROLE esport LOGIN PASSWORD 'esport'; END IF; END \\\$\\\$;\""
psql_su "-c 'DROP DATABASE IF EXISTS esport'"
psql_su "-c 'CREATE DATABASE esport OWNER esport'"
for f in $(ls [0-9]*.sql 2>/dev/null | sort); do
  PGPASSWORD=esport psql -h 127.0.0.1 -U esport -d esport -v ON_ERROR_STOP=1 -q -f "$f"
done
