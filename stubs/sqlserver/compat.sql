-- Stand-in for SQL Server: the parts of its dialect that the library's SQL uses, on PostgreSQL.
CREATE SCHEMA IF NOT EXISTS dbo;

-- '+' joins text, as in SQL Server.
CREATE OPERATOR dbo.+ (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);

-- master.dbo.sysprocesses: one row a server session.
CREATE VIEW dbo.sysprocesses AS
	SELECT datid AS dbid, usename::text AS loginame FROM pg_stat_activity WHERE datid IS NOT NULL;

-- db_name(dbid): the name of the database with that id.
CREATE FUNCTION dbo.db_name(dbid oid) RETURNS text
	LANGUAGE sql STABLE AS $$ SELECT datname::text FROM pg_database WHERE oid = dbid $$;
