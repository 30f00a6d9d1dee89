#!/usr/bin/env bash
# Starts VPNConnector from its program folder under Mono, with the stand-ins it needs:
# the VPN service stand-in (as http_proxy), route.exe on PATH and a writable copy of the registry seed.
# Uses the current DISPLAY, or its own Xvfb when there is none.
set -e
top=$(cd "$(dirname "$0")" && pwd)
app="$top/VPNConnector/bin/Debug/net48"
[ -f "$app/VPNConnector.exe" ] || dotnet build "$top/VPNConnector.slnx"
. "$top/stubs/env.sh"
export PATH="$app:$top/stubs/route:$PATH"
cd "$app"
if [ -n "$DISPLAY" ]; then exec mono VPNConnector.exe; else exec xvfb-run -a -s "-screen 0 1024x768x24" mono VPNConnector.exe; fi
