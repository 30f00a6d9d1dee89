#!/usr/bin/env bash
# Builds everything and runs all tests under Mono, with the stand-ins the program needs
# (VPN service stand-in as http_proxy, route.exe on PATH, a writable registry copy) inside Xvfb.
set -e
top=$(cd "$(dirname "$0")/.." && pwd)
dotnet build "$top/VPNConnector.slnx" -nologo -v q
out="$top/tests/VPNConnector.Tests/bin/Debug/net48"
state=$(mktemp -d)
cp -r "$top/stubs/registry" "$state/registry"
port=${VPNSERVICE_PORT:-18901}
VPNSERVICE_REPORTS="$state/reports" python3 "$top/stubs/vpnservice/vpnservice.py" "$port" 2>"$state/vpnservice.log" &
svc=$!
trap 'kill $svc 2>/dev/null; rm -rf "$state"' EXIT
sleep 1
export MONO_IOMAP=all MONO_REGISTRY_PATH="$state/registry" http_proxy="http://127.0.0.1:$port" PATH="$out:$top/stubs/route:$PATH"
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net4*/xunit.console.exe | sort | tail -1)
export VPNSERVICE_REPORTS="$state/reports" HOME="$state"
cd "$out"
xvfb=(); [ -n "$DISPLAY" ] || xvfb=(xvfb-run -a -s "-screen 0 1024x768x24")
set +e
"${xvfb[@]}" mono "$runner" VPNConnector.Tests.dll -noshadow -noappdomain -parallel none "$@" | tee "$state/tests.out"
rc=${PIPESTATUS[0]}
# the plain closing line: N passed, N failed
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$state/tests.out" |
    awk '{ print $1 - $2 - $3 - $4 " passed, " $2 + $3 " failed, " $4 " skipped" }'
exit $rc
