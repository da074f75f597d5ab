#!/usr/bin/env bash
# Starts the stand-in for the market-data service's REST server (server.py), for running and testing
# the add-in without the real service. Run as root; running it again is harmless.
#   bash stubs/service/start.sh [EXTRA.json ...]  data.json + extra data files (e.g. tests/data/paid-user.json)
#   bash stubs/service/start.sh stop | status
# It installs openssl/ca-certificates if missing, makes a CA and a server certificate for the host names
# below, trusts the CA (system store, and Mono's via cert-sync), maps the names to 127.0.0.1 in /etc/hosts
# once, and runs server.py on 127.0.0.1:443 in the background until it answers.
# State outside the repo: $STATE_DIR (default /var/lib/addin-service-stand-in): certs/, server.pid,
# requests.log (one JSON line per request), server.out. IDLE_TIMEOUT=seconds overrides the session idle time.
set -euo pipefail

HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
STATE_DIR="${STATE_DIR:-/var/lib/addin-service-stand-in}"
CERTS="${CERT_DIR:-$STATE_DIR/certs}"
PID_FILE="$STATE_DIR/server.pid"
HOSTS=(rest.example dev-rest.example data.example site-ru.example site-en.example)
ADDR=127.0.0.1
PORT=443
CA_FILE=/usr/local/share/ca-certificates/addin-service-stand-in.crt

log() { echo "[stand-in] $*"; }
py() { command -v python3.11 || command -v python3; }

running_pid() {
    local pid
    pid="$(cat "$PID_FILE" 2>/dev/null)" || return 1
    [[ "$pid" =~ ^[0-9]+$ ]] && kill -0 "$pid" 2>/dev/null && grep -q server.py "/proc/$pid/cmdline" 2>/dev/null && echo "$pid"
}

stop_server() {
    local pid
    if pid="$(running_pid)"; then
        kill "$pid"
        for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        kill -0 "$pid" 2>/dev/null && kill -9 "$pid"
        log "stopped (pid $pid)"
    else
        log "not running"
    fi
    rm -f "$PID_FILE" "$STATE_DIR/server.key"
}

ensure_packages() {
    local missing=()
    command -v openssl >/dev/null || missing+=(openssl)
    command -v update-ca-certificates >/dev/null || missing+=(ca-certificates)
    if ((${#missing[@]})); then
        log "installing ${missing[*]}"
        DEBIAN_FRONTEND=noninteractive apt-get -o DPkg::Lock::Timeout=600 update -qq
        DEBIAN_FRONTEND=noninteractive apt-get -o DPkg::Lock::Timeout=600 install -y -qq "${missing[@]}" >/dev/null
    fi
}

make_certs() {
    mkdir -p "$CERTS" && chmod 700 "$CERTS"
    if [[ ! -s "$CERTS/ca.key" || ! -s "$CERTS/ca.crt" ]]; then
        log "making a CA in $CERTS"
        openssl req -x509 -newkey rsa:2048 -nodes -sha256 -days 3650 -keyout "$CERTS/ca.key" -out "$CERTS/ca.crt" \
            -subj "/CN=Add-in service stand-in CA" -addext "basicConstraints=critical,CA:TRUE" \
            -addext "keyUsage=critical,keyCertSign,cRLSign" 2>/dev/null
        rm -f "$CERTS/server.crt"
    fi
    local san h
    san="$(for h in "${HOSTS[@]}"; do printf 'DNS:%s,' "$h"; done)IP:$ADDR"
    if [[ "$(cat "$CERTS/server.san" 2>/dev/null)" == "$san" && -s "$CERTS/server.key" ]] &&
        openssl verify -CAfile "$CERTS/ca.crt" "$CERTS/server.crt" >/dev/null 2>&1 &&
        openssl x509 -checkend 86400 -noout -in "$CERTS/server.crt" >/dev/null; then
        return
    fi
    log "making the server certificate for ${HOSTS[*]}"
    openssl req -newkey rsa:2048 -nodes -sha256 -keyout "$CERTS/server.key" -out "$CERTS/server.csr" -subj "/CN=${HOSTS[0]}" 2>/dev/null
    printf 'basicConstraints=CA:FALSE\nkeyUsage=critical,digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\nsubjectAltName=%s\n' \
        "$san" >"$CERTS/server.ext"
    openssl x509 -req -sha256 -days 825 -in "$CERTS/server.csr" -CA "$CERTS/ca.crt" -CAkey "$CERTS/ca.key" -CAcreateserial \
        -out "$CERTS/server.crt" -extfile "$CERTS/server.ext" 2>/dev/null
    cat "$CERTS/server.crt" "$CERTS/ca.crt" >"$CERTS/fullchain.crt"
    echo "$san" >"$CERTS/server.san"
    chmod 600 "$CERTS"/*.key
}

trust_ca() {
    if ! cmp -s "$CERTS/ca.crt" "$CA_FILE" || ! grep -qF "$(sed -n 2p "$CERTS/ca.crt")" /etc/ssl/certs/ca-certificates.crt 2>/dev/null; then
        log "trusting the CA (update-ca-certificates)"
        install -m 644 "$CERTS/ca.crt" "$CA_FILE"
        update-ca-certificates >/dev/null 2>&1 || update-ca-certificates
        rm -f "$STATE_DIR/mono-synced"
    fi
    # Mono reads its own store, synced from the system bundle
    if command -v cert-sync >/dev/null && ! cmp -s "$CERTS/ca.crt" "$STATE_DIR/mono-synced"; then
        log "syncing Mono's certificate store (cert-sync)"
        cert-sync --quiet /etc/ssl/certs/ca-certificates.crt >/dev/null 2>&1 || cert-sync /etc/ssl/certs/ca-certificates.crt >/dev/null
        cp "$CERTS/ca.crt" "$STATE_DIR/mono-synced"
    fi
}

map_hosts() {
    local h missing=()
    for h in "${HOSTS[@]}"; do
        grep -Eq "^[[:space:]]*${ADDR//./\\.}([[:space:]]+[^#[:space:]]+)*[[:space:]]+${h//./\\.}([[:space:]]|#|\$)" /etc/hosts || missing+=("$h")
    done
    if ((${#missing[@]})); then
        log "mapping ${missing[*]} to $ADDR in /etc/hosts"
        printf '%s %s # add-in service stand-in\n' "$ADDR" "${missing[*]}" >>/etc/hosts  # append: /etc/hosts may be a bind mount
    fi
}

wait_ready() {
    for _ in $(seq 100); do
        "$(py)" - "$CERTS/ca.crt" "${HOSTS[0]}" "$PORT" 2>/dev/null <<'EOF' && return 0
import json, ssl, sys, urllib.request
ctx = ssl.create_default_context(cafile=sys.argv[1])
with urllib.request.urlopen("https://%s:%s/ea/pinger/ping/global/json?lang=eng&logout=0&authHash=" % tuple(sys.argv[2:]), context=ctx, timeout=3) as r:
    assert float(json.load(r)["api_version"]) > 0
EOF
        running_pid >/dev/null || { log "the server exited:"; tail -n 20 "$STATE_DIR/server.out" >&2; return 1; }
        sleep 0.2
    done
    log "the server does not answer; see $STATE_DIR/server.out"
    return 1
}

start_server() {
    local files=("$HERE/data.json") f
    for f in "$@"; do
        [[ -f "$f" ]] || { echo "no such data file: $f" >&2; exit 2; }
        [[ "$(readlink -f "$f")" == "$HERE/data.json" ]] || files+=("$(readlink -f "$f")")
    done
    local args=(--host "$ADDR" --port "$PORT" --cert "$CERTS/fullchain.crt" --key "$CERTS/server.key" --log "$STATE_DIR/requests.log")
    [[ -n "${IDLE_TIMEOUT:-}" ]] && args+=(--idle-timeout "$IDLE_TIMEOUT")
    args+=("${files[@]}")
    local key pid
    key="$(echo "${args[*]}" | cat - "$HERE/server.py" "${files[@]}" | md5sum)"
    if pid="$(running_pid)"; then
        if [[ "$(cat "$STATE_DIR/server.key" 2>/dev/null)" == "$key" ]]; then
            log "already running (pid $pid); data: ${files[*]}"
            return 0
        fi
        log "restarting: arguments or files changed"
        stop_server
    fi
    setsid nohup "$(py)" "$HERE/server.py" "${args[@]}" >>"$STATE_DIR/server.out" 2>&1 </dev/null &
    echo $! >"$PID_FILE"
    echo "$key" >"$STATE_DIR/server.key"
    wait_ready
    log "running (pid $(cat "$PID_FILE")) on https://${HOSTS[0]}/ ; data: ${files[*]} ; log: $STATE_DIR/requests.log"
}

[[ $EUID -eq 0 ]] || { echo "run as root" >&2; exit 1; }
mkdir -p "$STATE_DIR"
case "${1:-}" in
    stop) stop_server ;;
    status) if pid="$(running_pid)"; then log "running (pid $pid)"; else log "not running"; exit 3; fi ;;
    *) ensure_packages; make_certs; trust_ca; map_hosts; start_server "$@" ;;
esac
