#!/usr/bin/env bash
# Starts the server stand-in on this machine, then the program (the host example) with its data
# folder, reading typed commands from standard input; stops the server it started at the end.
# Usage: ./start.sh [data folder]
set -e
cd "$(dirname "$0")"
PORT=${PORT:-5081}
dotnet build stubs/server -nologo -v q >/dev/null
dotnet build example -nologo -v q >/dev/null
# A server stand-in already listening on PORT (another player's session) is shared.
if ! (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
	dotnet stubs/server/bin/Debug/net10.0/Server.dll --urls "http://127.0.0.1:$PORT" >/dev/null 2>&1 &
	SERVER=$!
	trap 'kill $SERVER 2>/dev/null' EXIT
	for i in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.2; done
fi
http_proxy="http://127.0.0.1:$PORT" no_proxy= dotnet example/bin/Debug/net10.0/Example.dll "${1:-data}"
