#!/usr/bin/env bash
# Starts the server stand-in on 127.0.0.1:5080 and the player, which reads its commands from standard input.
# Extra arguments go to the server (e.g. --version 1.2). The server stops when the player ends.
set -e
cd "$(dirname "$0")"
dotnet build GameRoom.slnx -nologo -v q > /dev/null
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll --urls http://127.0.0.1:5080 "$@" > /dev/null &
server=$!
trap 'kill $server' EXIT
until (exec 3<> /dev/tcp/127.0.0.1/5080) 2> /dev/null; do sleep 0.2; done
dotnet stubs/Player/bin/Debug/net10.0/Player.dll
