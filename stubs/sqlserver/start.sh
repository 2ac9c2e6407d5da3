#!/usr/bin/env bash
# Stand-in for the SQL Server the library is written for: installs PostgreSQL where it is missing,
# starts it, creates the login role navimatuser and a fresh database navimat, and loads
# stubs/sqlserver/compat.sql (the SQL Server parts the library's SQL uses) and db/navimat.sql.
set -euo pipefail
cd "$(dirname "$0")/../.."
SUDO=""
AS_POSTGRES="runuser -u postgres --"
if [ "$(id -u)" != 0 ]; then SUDO=sudo; AS_POSTGRES="sudo -u postgres"; fi
if ! ls /usr/lib/postgresql/*/bin/postgres >/dev/null 2>&1; then
	$SUDO apt-get update
	DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y postgresql
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -1)
if ! pg_lsclusters -h | grep -q "^$version main"; then
	$SUDO pg_createcluster "$version" main
fi
$SUDO pg_ctlcluster "$version" main start 2>/dev/null || true
for i in $(seq 1 30); do
	(cd / && $AS_POSTGRES psql -qtAc "SELECT 1") >/dev/null 2>&1 && break
	sleep 1
done
as_postgres() { (cd / && $AS_POSTGRES "$@"); }
as_postgres psql -v ON_ERROR_STOP=1 -q <<'SQL'
DO $$ BEGIN
	IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'navimatuser') THEN
		CREATE ROLE navimatuser LOGIN PASSWORD 'navimat';
	END IF;
END $$;
ALTER ROLE navimatuser SET search_path = dbo, public;
DROP DATABASE IF EXISTS navimat WITH (FORCE);
CREATE DATABASE navimat OWNER navimatuser;
SQL
export PGPASSWORD=navimat
psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U navimatuser -d navimat -f stubs/sqlserver/compat.sql
psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U navimatuser -d navimat -f db/navimat.sql
echo "navimat database ready on 127.0.0.1"
