#!/usr/bin/env bash
# Builds, starts the membership server stand-in in the background, and starts CheckIn from its
# output folder with the winmm stand-in. Needs an X display: a desktop, or `xvfb-run -a ./start.sh`.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build CheckIn.sln -nologo -v q
out=src/CheckIn/bin/Debug/net48
gcc -shared -fPIC -o "$out/libwinmm.so" stubs/winmm/winmm.c
mono stubs/MemberServer/bin/Debug/net48/MemberServer.exe stubs/members.xml &
server=$!
trap 'kill $server' EXIT
cd "$out" && mono CheckIn.exe
