# Sourced by start.sh and the RasDriver example (needs $top): the stand-ins' environment.
# A writable copy of the registry seed in run/, the VPN service stand-in on 127.0.0.1:$port as http_proxy.
# The service stays up between starts (the updater restarts the program); stop it with: pkill -f vpnservice.py
state="$top/run"
port=${VPNSERVICE_PORT:-18900}
mkdir -p "$state"
[ -d "$state/registry" ] || cp -r "$top/stubs/registry" "$state/registry"
if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
    setsid python3 "$top/stubs/vpnservice/vpnservice.py" "$port" >>"$state/vpnservice.log" 2>&1 < /dev/null &
    sleep 1
fi
export MONO_IOMAP=all MONO_REGISTRY_PATH="$state/registry" http_proxy="http://127.0.0.1:$port"
