#!/usr/bin/env bash
# Starts the game server stand-in and the player together; the player reads its commands on stdin.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Client.sln -nologo -v q >&2
PORT=${PORT:-5080}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --urls "http://127.0.0.1:$PORT" &
server=$!
trap 'kill $server' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; do sleep 0.2; done
http_proxy="http://127.0.0.1:$PORT" PING_ADDRESS=127.0.0.1 dotnet player/bin/Debug/net10.0/Player.dll
