#!/usr/bin/env bash
# Smoke check of the running stand-in for the market-data service's REST server, over HTTPS with the
# real host names and the trusted certificate (curl), the way the add-in calls it. Start it first:
#   bash stubs/service/start.sh tests/data/paid-user.json && bash stubs/service/check.sh
# Ends with "N passed, N failed" (exit 1 on a failure).
set -uo pipefail
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
LOGIN="${PAID_LOGIN:-analyst@paid.test}" PASS="${PAID_PASSWORD:-Paid-2024!}" CODE="${PAID_CODE:-246810}"
HASH="$(od -An -N16 -tx1 /dev/urandom | tr -d ' \n')"  # a new device each run, so the code step is asked
R=https://rest.example/ea Q="lang=eng&logout=0&authHash=$HASH" PING="/pinger/ping/global/json"
JAR="$(mktemp)" && trap 'rm -f "$JAR"*' EXIT
PY="$(command -v python3.11 || command -v python3)"
command -v curl >/dev/null || { echo "needs curl" >&2; exit 2; }
pass=0 fail=0
res() { if [[ "$2" == yes ]]; then pass=$((pass + 1)); echo "ok   $1"; else fail=$((fail + 1)); echo "FAIL $1: $2"; fi; }

# t NAME EXPR CURL-ARGS...: EXPR is Python over d (the reply, with empty arrays stripped as the client does) and items
t() {
    local name="$1" expr="$2"
    shift 2
    curl -sS -b "$JAR" -c "$JAR" -o "$JAR.b" "$@" || { res "$name" "request failed"; return; }
    res "$name" "$("$PY" -c '
import json, re, sys
d = json.loads(re.sub(r",\s*([}\]])", r"\1", re.sub(r"\s*\"[^\"]+\":\s*\[\]\,?", "", open(sys.argv[1], encoding="utf-8").read())))
items = d.get("response", {}).get("items", [])
print("yes" if eval(sys.argv[2]) else "no: %s %s" % (d.get("error"), d.get("auth")))' "$JAR.b" "$expr" 2>&1 | tail -1)"
}
post() { t "$1" "$2" -H "Content-Type: application/json" --data-binary "$3" "$4"; }
cred() { printf '{"login":"%s","password":"%s"}' "$1" "$2"; }
err() { echo "d['error']['err_no'] == $1"; }

"$PY" -c 'import json,sys; sys.exit(any(u.get("paid") for u in json.load(open(sys.argv[1]))["users"]))' "$HERE/data.json" \
    && res "shipped data.json holds no paid user" yes || res "shipped data.json holds no paid user" no
t "ping without session" 'float(d["api_version"]) > 0 and d["auth"]["login"] == ""' "$R$PING?$Q"
post "free subscriber refused" "$(err 100205)" "$(cred demo demo)" "$R$PING?$Q&authResendCode=1"
post "wrong password" "$(err 100201)" "$(cred demo nope)" "$R$PING?$Q&authResendCode=1"
t "data method without session" "$(err 100202)" "$R/trading_grounds/global_only/global/json?$Q"
t "unknown session cookie" "$(err 100202)" -H "Cookie: SESSID=0000" "$R/emissions/item/global/json/1001?$Q"
post "paid user: code sent" 'd["auth"]["login"] == "" and d["auth"]["two_factor_auth_status_code"] == 1' "$(cred "$LOGIN" "$PASS")" "$R$PING?$Q&authResendCode=1"
post "paid user: wrong code" "$(err 100203)" "$(cred "$LOGIN" "$PASS")" "$R$PING?$Q&authCode=999999"
post "paid user: signed in" 'd["auth"]["login"] and d["auth"]["contact_id"] > 0' "$(cred "$LOGIN" "$PASS")" "$R$PING?$Q&authCode=$CODE"
t "trading floors" 'len(items) > 0' "$R/trading_grounds/global_only/global/json?$Q"
t "rating agencies" 'items and all(i["rating_scales"] for i in items)' "$R/emitents/search_ratings_agencies_dictionary/global/json?$Q"
t "issue by ISIN" 'items[0]["emission_id"] == 1001' "$R/emissions/emission_find/global/json/RU000XT26901?$Q"
t "quotes by period" 'len(items) == 3' "$R/emissions/emission_tsquotes_by_period/global/json/2024-05-01/2024-05-06/1001/0?$Q"
post "offers, POST with fields" 'set(items[0]) == {"date", "price"}' '{"fields":["date","price"]}' "$R/emissions/emission_offerts/global/json/1002?$Q"
t "bond calculator" '0 < items[0]["YTMeff"] < 1' "$R/bondcalc/ByRelCleanPrice/global/json/RU000XT10025/95,8/2024-05-06?$Q"
post "events search" 'len(items) > 0' '{"filters":[{"field":"event_date","op":"between","value":["2024-05-01","2024-12-31"]}]}' "$R/emissions/events_search/global/json?$Q"
t "watchlist bonds" 'len(items) == 3' "$R/watchlist/sort_by_status/global/json?$Q"
t "stock trades" 'len(items) > 0' "$R/stocks/stock_tradings/global/json/3001/2024-04-01/2024-05-06?$Q"
t "saved queries" 'json.loads(items[0]["query"])' "$R/uss/BondSearch/global/json?$Q"
t "logout" 'd["auth"]["requested_logout"] is True' "$R$PING?lang=eng&logout=1&authHash=$HASH"
t "after logout" "$(err 100202)" "$R/watchlist/sort_by_status/global/json?$Q"
res "dev host wants Basic auth" "$([[ "$(curl -sS -o /dev/null -w '%{http_code}' "https://dev-rest.example/ea$PING?$Q")" == 401 ]] && echo yes || echo no)"
t "dev host with Basic auth" 'float(d["api_version"]) > 0' -u stand:stand-pass "https://dev-rest.example/ea$PING?$Q"
t "version file" 'all(k in d for k in ("version", "url_eng", "url_rus"))' https://data.example/files/addin/addin_current_version.json
url="$(curl -sS https://data.example/files/addin/addin_current_version.json | "$PY" -c 'import json,sys; print(json.load(sys.stdin)["url_eng"])')"
res "installer archive" "$([[ "$(curl -sS "$url" | head -c 2)" == PK ]] && echo yes || echo "no: $url")"
res "template workbook" "$([[ "$(curl -sS https://data.example/files/addin/special/Covid.xlsx | head -c 2)" == PK ]] && echo yes || echo no)"
echo "$pass passed, $fail failed"
((fail == 0))
