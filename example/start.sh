#!/usr/bin/env bash
# Starts the server stand-in (unless one already answers on its port), then the game with the proxy setting
# that points its URLs at it. The game runs until its input ends (Ctrl-D), then quits and saves.
set -e
cd "$(dirname "$0")/.."
export GAME_SERVER_PORT="${GAME_SERVER_PORT:-8085}"
dotnet build -v q -nologo example/Example.csproj >/dev/null
if ! (exec 3<>"/dev/tcp/127.0.0.1/$GAME_SERVER_PORT") 2>/dev/null; then
    dotnet build -v q -nologo stubs/GameServer/GameServer.csproj >/dev/null
    dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll &
    server=$!
    trap 'kill $server 2>/dev/null' EXIT
    sleep 2
fi
http_proxy="http://127.0.0.1:$GAME_SERVER_PORT" dotnet example/bin/Debug/net10.0/Example.dll
