#!/usr/bin/env bash
# Starts the game: builds it, starts the stand-in leaderboard server (stubs/LeaderboardServer) on
# 127.0.0.1, points the game's web requests at it through http_proxy, and plays the example host
# with the commands on standard input.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build example/Example.csproj -v q --nologo -clp:NoSummary >&2
dotnet build stubs/LeaderboardServer/LeaderboardServer.csproj -v q --nologo -clp:NoSummary >&2
port=${LEADERBOARD_PORT:-8765}
dotnet stubs/LeaderboardServer/bin/Debug/net10.0/LeaderboardServer.dll "$port" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export http_proxy=http://127.0.0.1:$port no_proxy=
export PLAYERPREFS_DIR=${PLAYERPREFS_DIR:-$PWD/.playerprefs}
sleep 1
dotnet example/bin/Debug/net10.0/Example.dll
