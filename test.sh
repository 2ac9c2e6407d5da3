#!/usr/bin/env bash
# Starts the database stand-in, builds everything and runs the tests under Mono and Xvfb;
# installs what is missing first.
set -euo pipefail
cd "$(dirname "$0")"
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo
need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb)
if [ ${#need[@]} -gt 0 ]; then
	$SUDO apt-get update
	DEBIAN_FRONTEND=noninteractive $SUDO apt-get install -y "${need[@]}"
fi
bash stubs/sqlserver/start.sh
dotnet build Alredor.sln
xvfb-run -a dotnet test Alredor.sln --no-build
