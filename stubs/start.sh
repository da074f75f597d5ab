#!/usr/bin/env bash
# The start command: builds the add-in with the Excel stand-in window (stubs/Host), starts the stand-in
# for the market-data service (stubs/service/start.sh, given any extra data files, e.g.
# tests/data/paid-user.json), puts the stand-in opener (stubs/opener) first on PATH and runs the window
# with Mono, under xvfb-run when no DISPLAY is set. Addresses handed to the opener are appended to
# $ZENTEVEX_OPENED (default /tmp/zentevex-opened.txt). Run as root (the service stand-in needs it).
#   bash stubs/start.sh [EXTRA.json ...]
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
dotnet build "$ROOT/stubs/Host/Host.csproj" -nologo -v q
bash "$ROOT/stubs/service/start.sh" "$@"

export PATH="$ROOT/stubs/opener:$PATH"
export ZENTEVEX_OPENED="${ZENTEVEX_OPENED:-/tmp/zentevex-opened.txt}"
HOST_EXE="$ROOT/stubs/Host/bin/Debug/net48/ZenteVex.Host.exe"
cd "$(mktemp -d)" # the sheets write their logo file into the current folder
if [[ -n "${DISPLAY:-}" ]]; then
    exec mono "$HOST_EXE"
fi
exec xvfb-run -a -s "-screen 0 1440x900x24" mono "$HOST_EXE"
