#!/usr/bin/env bash
# Starts VPNConnector from its program folder under Mono, with the stand-ins it needs:
# the VPN service stand-in (as http_proxy), route.exe on PATH and a writable copy of the registry seed.
# Uses the current DISPLAY, or its own Xvfb when there is none.
set -e
top=$(cd "$(dirname "$0")" && pwd)
app="$top/002_VPNConnector/bin/Debug/net48"
state="$top/run"
port=${VPNSERVICE_PORT:-18900}
[ -f "$app/VPNConnector.exe" ] || dotnet build "$top/VPNConnector.slnx"
mkdir -p "$state"
[ -d "$state/registry" ] || cp -r "$top/stubs/registry" "$state/registry"
# The service stays up between starts (the updater restarts the program); stop it with: pkill -f vpnservice.py
if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
    setsid python3 "$top/stubs/vpnservice/vpnservice.py" "$port" >>"$state/vpnservice.log" 2>&1 < /dev/null &
    sleep 1
fi
export MONO_IOMAP=all MONO_REGISTRY_PATH="$state/registry" http_proxy="http://127.0.0.1:$port" PATH="$app:$top/stubs/route:$PATH"
cd "$app"
if [ -n "$DISPLAY" ]; then exec mono VPNConnector.exe; else exec xvfb-run -a -s "-screen 0 1024x768x24" mono VPNConnector.exe; fi
