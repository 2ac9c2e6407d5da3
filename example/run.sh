#!/usr/bin/env bash
# Starts the database stand-in with the example's sample rows, builds the example and runs it
# under the display it is given ($DISPLAY), e.g. `xvfb-run -a bash example/run.sh`.
set -euo pipefail
cd "$(dirname "$0")/.."
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo
command -v mono >/dev/null || { $SUDO apt-get update; DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y mono-complete; }
bash stubs/sqlserver/start.sh
PGPASSWORD=navimat psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U navimatuser -d navimat -f example/sample.sql
dotnet build example/Alredor.Example.csproj -nologo -v q
exec mono example/bin/Debug/net48/Alredor.Example.exe
