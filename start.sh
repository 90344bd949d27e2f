#!/usr/bin/env bash
# The start: the server stand-in on localhost, then the program; commands come on standard input.
# Usage: ./start.sh [scene] [site]     (settings: HOUSE_PORT, default 8085)
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -v q -nologo stubs/server/Server.csproj >&2
dotnet build -v q -nologo example/Example.csproj >&2
port=${HOUSE_PORT:-8085}
dotnet stubs/server/bin/Debug/net10.0/Server.dll "$port" data projects &
server=$!
trap 'kill $server 2>/dev/null' EXIT
until curl -s "http://localhost:$port/price" >/dev/null; do sleep 0.2; done
dotnet example/bin/Debug/net10.0/Example.dll "$@" --server="http://localhost:$port/"
