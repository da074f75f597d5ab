#!/usr/bin/env bash
# Starts real proxies on 127.0.0.1 for the Settings window's user proxy (runs and tests that need
# one): tinyproxy as the HTTP/HTTPS proxy on port 18888 with the login proxy-user / proxy-pass, and
# Dante (danted) as the SOCKS 4/5 proxy on port 11080 without login. Installs the Debian packages if
# missing. Run as root; running it again is harmless.
#   bash stubs/proxy/start.sh [stop]
# State: $PROXY_DIR (default $STATE_DIR/proxies, STATE_DIR as for the service stand-in): the
# configurations, *.pid and the logs tinyproxy.log and danted.log (one line per connection).
set -euo pipefail

DIR="${PROXY_DIR:-${STATE_DIR:-/var/lib/addin-service-stand-in}/proxies}"
HTTP_PORT=18888
SOCKS_PORT=11080

log() { echo "[proxies] $*"; }

running() { local pid; pid="$(cat "$DIR/$1.pid" 2>/dev/null)" && kill -0 "$pid" 2>/dev/null && grep -q "$1" "/proc/$pid/cmdline" && echo "$pid"; }

stop() {
    local name pid
    for name in tinyproxy danted; do
        if pid="$(running "$name")"; then kill "$pid"; log "stopped $name (pid $pid)"; fi
        rm -f "$DIR/$name.pid"
    done
}

wait_port() {
    for _ in $(seq 50); do
        (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.1
    done
    log "nothing listens on 127.0.0.1:$1; see $DIR"
    return 1
}

start() {
    local missing=()
    command -v tinyproxy >/dev/null || missing+=(tinyproxy)
    command -v danted >/dev/null || missing+=(dante-server)
    if ((${#missing[@]})); then
        log "installing ${missing[*]}"
        DEBIAN_FRONTEND=noninteractive apt-get -o DPkg::Lock::Timeout=600 update -qq
        DEBIAN_FRONTEND=noninteractive apt-get -o DPkg::Lock::Timeout=600 install -y -qq "${missing[@]}" >/dev/null
    fi
    mkdir -p "$DIR"
    if ! running tinyproxy >/dev/null; then
        printf '%s\n' "Port $HTTP_PORT" "Listen 127.0.0.1" "Timeout 120" "MaxClients 20" "Allow 127.0.0.1" \
            "LogFile \"$DIR/tinyproxy.log\"" "LogLevel Connect" "BasicAuth proxy-user proxy-pass" "ConnectPort 443" >"$DIR/tinyproxy.conf"
        setsid nohup tinyproxy -d -c "$DIR/tinyproxy.conf" >>"$DIR/tinyproxy.out" 2>&1 </dev/null &
        echo $! >"$DIR/tinyproxy.pid"
        wait_port "$HTTP_PORT"
    fi
    if ! running danted >/dev/null; then
        printf '%s\n' "logoutput: $DIR/danted.log" "internal: 127.0.0.1 port = $SOCKS_PORT" "external: 127.0.0.1" \
            "clientmethod: none" "socksmethod: none" "user.privileged: root" "user.unprivileged: nobody" \
            "client pass {" "from: 127.0.0.1/32 to: 0.0.0.0/0" "log: connect error" "}" \
            "socks pass {" "from: 127.0.0.1/32 to: 0.0.0.0/0" "command: connect" "log: connect error" "}" >"$DIR/danted.conf"
        setsid nohup danted -f "$DIR/danted.conf" -p "$DIR/danted.pid.dante" >>"$DIR/danted.out" 2>&1 </dev/null &
        echo $! >"$DIR/danted.pid"
        wait_port "$SOCKS_PORT"
    fi
    log "HTTP proxy 127.0.0.1:$HTTP_PORT (proxy-user / proxy-pass), SOCKS proxy 127.0.0.1:$SOCKS_PORT; logs in $DIR"
}

[[ $EUID -eq 0 ]] || { echo "run as root" >&2; exit 1; }
case "${1:-}" in
    stop) stop ;;
    *) start ;;
esac
