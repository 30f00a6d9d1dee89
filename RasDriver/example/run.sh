#!/usr/bin/env bash
# Runs the RasDriver example from its output folder under Mono with the stand-ins it needs:
# stubs/env.sh (VPN service stand-in as http_proxy, writable registry copy, MONO_IOMAP=all).
# Arguments go to the example (a server.ini address).
set -e
top=$(cd "$(dirname "$0")/../.." && pwd)
out="$top/RasDriver/example/bin/Debug/net48"
[ -f "$out/RasDriverExample.exe" ] || dotnet build "$top/RasDriver/example/RasDriverExample.csproj" -nologo -v q
. "$top/stubs/env.sh"
cd "$out"
exec mono RasDriverExample.exe "$@"
