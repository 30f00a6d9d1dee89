#!/usr/bin/env bash
# Runs the RasDriver example from its output folder under Mono with the stand-ins it needs:
# the VPN service stand-in as http_proxy (started like start.sh does when nothing answers on the port),
# a writable copy of the registry seed and MONO_IOMAP=all. Arguments go to the example (a server.ini address).
set -e
top=$(cd "$(dirname "$0")/../.." && pwd)
out="$top/001_RasDriver/example/bin/Debug/net48"
state="$top/run"
port=${VPNSERVICE_PORT:-18900}
[ -f "$out/RasDriverExample.exe" ] || dotnet build "$top/001_RasDriver/example/RasDriverExample.csproj" -nologo -v q
mkdir -p "$state"
[ -d "$state/registry" ] || cp -r "$top/stubs/registry" "$state/registry"
# The service stays up like start.sh leaves it; stop it with: pkill -f vpnservice.py
if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
    setsid python3 "$top/stubs/vpnservice/vpnservice.py" "$port" >>"$state/vpnservice.log" 2>&1 < /dev/null &
    sleep 1
fi
export MONO_IOMAP=all MONO_REGISTRY_PATH="$state/registry" http_proxy="http://127.0.0.1:$port"
cd "$out"
exec mono RasDriverExample.exe "$@"
