#!/usr/bin/env python3
"""Stand-in for the market-data service's REST server, for running and testing the add-in without it.

Answers requests the way src/REST/Includes/Main.cs builds and reads them:
  https://{rest.example|dev-rest.example}/ea/{parent}/{method}/global/json[/{s1}/...]?lang=&logout=&authHash=[&...]
Sections after "global/json" are positional parameters; the reply is the envelope of
src/REST/Helpers/ResponseParts. Also serves the data host (data.example: version file, installer
archives, template workbooks) and plain pages for site-ru/site-en. Every answer is computed from the
request and the data files given on the command line (later files add rows). Standard library only.
  python3 server.py [--host H] [--port P] [--cert C --key K] [--log F] [--idle-timeout S] DATA.json [MORE.json ...]
"""
import argparse, base64, calendar, datetime as dt, fnmatch, html, io, json, math, os, re, secrets, ssl, sys, threading, time, zipfile, zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote_to_bytes

DEV_HOST = "dev-rest.example"
MAX_FIELDS = 200
# 100202 and 500100 are tested by the client (Main.cs, BaseLoader.cs); the rest follow rest-wire.md 2.5/3.
E_CREDENTIALS, E_SESSION, E_BAD_CODE, E_EMPTY_HASH, E_FREE = 100201, 100202, 100203, 100204, 100205
E_PARAM, E_NOT_FOUND, E_NO_METHOD, E_BASIC, E_FIELDS = 400100, 404200, 404100, 401100, 500100
MESSAGES = {
    E_CREDENTIALS: ("Неверный логин или пароль", "Wrong login or password"),
    E_SESSION: ("Сессия истекла. Требуется повторная авторизация.", "The session has expired or was not started. Sign in again."),
    E_BAD_CODE: ("Неверный код подтверждения", "Wrong confirmation code"),
    E_EMPTY_HASH: ("Не получен хэш-код устройства", "The device hash-code is not received"),
    E_FREE: ("Данный функционал доступен только платным подписчикам.", "This service is available for paid subscribers only."),
    E_PARAM: ("Неверный параметр", "Bad or missing parameter"), E_NOT_FOUND: ("Данные не найдены", "No data found"),
    E_NO_METHOD: ("Неизвестный метод", "Unknown method"), E_BASIC: ("Нужна HTTP Basic авторизация", "HTTP Basic authorization required"),
    E_FIELDS: ("Запрошено слишком много полей", "Too many fields requested"),
}


class ApiError(Exception):
    def __init__(self, number, detail=""):
        super().__init__(detail)
        self.number, self.detail = number, detail


# ---- small helpers -------------------------------------------------------------------------

def unquote(text):
    """Percent-decode as UTF-8, '+' kept; raw non-ASCII bytes of the request line read as UTF-8 too."""
    return unquote_to_bytes(text.encode("latin-1", "replace")).decode("utf-8", "replace")


def pdate(v):
    """YYYY-MM-DD[ time], DD.MM.YYYY or Unix seconds -> date, else None."""
    if v in (None, ""):
        return None
    if isinstance(v, dt.datetime):
        return v.date()
    if isinstance(v, dt.date):
        return v
    s = str(v).strip()
    try:
        m = re.fullmatch(r"(\d{4})-(\d{1,2})-(\d{1,2})(?:[ T].*)?", s)
        if m:
            return dt.date(int(m[1]), int(m[2]), int(m[3]))
        m = re.fullmatch(r"(\d{1,2})\.(\d{1,2})\.(\d{4})", s)
        if m:
            return dt.date(int(m[3]), int(m[2]), int(m[1]))
        if re.fullmatch(r"-?\d{6,11}", s):
            return dt.datetime.fromtimestamp(int(s), dt.timezone.utc).date()
    except (ValueError, OverflowError):
        pass
    return None


def ts(v):
    """Date -> Unix seconds at 00:00 UTC (the client's date encoding)."""
    d = pdate(v)
    return calendar.timegm(d.timetuple()) if d else None


def ts_time(day, hhmm):
    d = pdate(day)
    if not d:
        return None
    h = [int(p) for p in (str(hhmm or "0:0").split(":") + ["0", "0"])[:3]]
    return calendar.timegm(dt.datetime(d.year, d.month, d.day, *h).timetuple())


def ts_text(v):
    """'YYYY-MM-DD HH:MM' -> Unix seconds (UTC)."""
    m = re.fullmatch(r"(\d{4}-\d{2}-\d{2})[ T](\d{1,2}:\d{2}(?::\d{2})?)", str(v or "").strip())
    return ts_time(m[1], m[2]) if m else ts(v)


def add_months(d, n):
    y, m = divmod(d.month - 1 + n, 12)
    return dt.date(d.year + y, m + 1, min(d.day, calendar.monthrange(d.year + y, m + 1)[1]))


def rnd(x, nd=6):
    if isinstance(x, float):
        if math.isnan(x) or math.isinf(x):
            return None
        r = round(x, nd)
        return int(r) if r == int(r) and abs(r) < 1e15 else r
    return x


def num(text):
    """A number as typed: '101,5' or '101.5'."""
    try:
        return float(str(text).strip().replace(" ", "").replace(",", "."))
    except ValueError:
        return None


def id_list(text):
    """'643;112' or '643,112' -> [643, 112]; '' -> []."""
    out = []
    for p in re.split(r"[;,]", text or ""):
        if p.strip():
            if not re.fullmatch(r"-?\d+", p.strip()):
                raise ApiError(E_PARAM, "id list: " + text)
            out.append(int(p))
    return out


def L(row, key, lang):
    """Field `key` in the request language: `key_eng` when lang=eng and present."""
    if row is None:
        return None
    v = row.get(key + "_eng") if lang == "eng" else None
    return v if v not in (None, "") else row.get(key)


def pick(row, keys):
    return {k: row.get(k) for k in keys.split()}


def strip_empty_lists(v):
    """The client deletes every `"x": []` from the reply text, even inside strings: drop them first."""
    if isinstance(v, dict):
        return {k: strip_empty_lists(x) for k, x in v.items() if x != []}
    return [strip_empty_lists(x) for x in v] if isinstance(v, list) else v


def merge_rows(base, extra):
    """A later file's rows are added; one with the same id (or login) replaces the earlier row."""
    for key in ("id", "login", "rating_agency_id"):
        if all(isinstance(r, dict) and key in r for r in base + extra):
            out, pos = list(base), {r[key]: i for i, r in enumerate(base)}
            for r in extra:
                if r[key] in pos:
                    out[pos[r[key]]] = r
                else:
                    pos[r[key]] = len(out)
                    out.append(r)
            return out
    return base + extra


def merge_data(base, extra):
    for k, v in extra.items():
        if k.startswith("_"):
            continue
        if isinstance(base.get(k), list) and isinstance(v, list):
            base[k] = merge_rows(base[k], v)
        elif isinstance(base.get(k), dict) and isinstance(v, dict):
            merge_data(base[k], v)
        else:
            base[k] = v
    return base


def load_data(paths):
    data = {}
    for p in paths:
        with open(p, encoding="utf-8") as f:
            merge_data(data, json.load(f))
    return data


# ---- bond arithmetic -----------------------------------------------------------------------

class Bond:
    """Flows of one emission from its coupon terms (rate % a year, freq a year, optional rate steps
    [[from, rate]]), amortisation (% of nominal, paid on the next coupon date) and maturity; prices
    <-> effective annual yields, ACT/365; durations in days."""

    def __init__(self, e):
        self.e, self.nom, self.mat = e, float(e.get("nominal_price") or 1000), pdate(e["maturity_date"])
        self.start = pdate(e.get("settlement_date") or e.get("date_of_end_placing") or e.get("date_of_start_placing")) or add_months(self.mat, -60)
        c = e.get("coupon") or {}
        self.freq, self.basis = int(c.get("freq") or 0), e.get("coupon_basis", "act/365")
        step = 12 // self.freq if self.freq else 0
        dates, k = [], 0
        while self.freq and add_months(self.mat, -step * k) > self.start:
            dates.insert(0, add_months(self.mat, -step * k))
            k += 1
        dates = dates or [self.mat]
        amort = {}
        for a in e.get("amortization", []):
            on = next((d for d in dates if d >= pdate(a["date"])), self.mat)
            amort[on] = amort.get(on, 0.0) + self.nom * float(a["percent"]) / 100
        steps = sorted((pdate(d), float(r)) for d, r in c.get("rates", []))
        self.flows, out, prev = [], self.nom, self.start
        for i, d in enumerate(dates, 1):
            rate = ([float(c.get("rate") or 0)] + [r for since, r in steps if since <= prev])[-1]
            if not self.freq:
                cpn = 0.0
            elif self.basis == "period":
                cpn = out * rate / 100 / self.freq * min(1.0, (d - prev).days / ((d - add_months(d, -step)).days or 1))
            else:
                cpn = out * rate / 100 * (d - prev).days / 365
            red = out if d == self.mat else min(out, amort.get(d, 0.0))
            self.flows.append({"num": i, "start": prev, "date": d, "rate": rate, "coupon": round(cpn, 2), "red": round(red, 2), "out": out})
            out, prev = out - red, d

    def outstanding(self, d):
        return self.nom - sum(f["red"] for f in self.flows if f["date"] <= d)

    def period(self, d):
        return next((f for f in self.flows if f["start"] <= d < f["date"]), None)

    def current(self, d):
        return self.period(d) or (self.flows[-1] if d >= self.mat else self.flows[0])

    def aci(self, d):
        f = self.period(d)
        if not f or not self.freq:
            return 0.0
        days = (d - f["start"]).days
        if self.basis == "period":
            return round(f["coupon"] * days / max(1, (f["date"] - f["start"]).days), 2)
        return round(f["out"] * f["rate"] / 100 * days / 365, 2)

    def offers(self, after, kinds=("put", "call")):
        out = [(pdate(o["date"]), float(o.get("price") or 100), o) for o in self.e.get("offerts", [])
               if o.get("type", "put") in kinds and pdate(o.get("date")) and after < pdate(o["date"]) < self.mat]
        return sorted(out, key=lambda x: x[0])

    def cash_flows(self, d, until=None, price=100.0):
        """[(days after d, amount)]: to maturity, or to `until` redeemed at `price` % plus accrued coupon."""
        cfs = [((f["date"] - d).days, f["coupon"] + (0 if f["date"] == until else f["red"]))
               for f in self.flows if f["date"] > d and (not until or f["date"] <= until)]
        if until:
            on = next((f for f in self.flows if f["date"] == until), None)
            cfs.append(((until - d).days, (on["out"] if on else self.outstanding(until)) * price / 100 + (0 if on else self.aci(until))))
        return [c for c in cfs if c[0] > 0]

    @staticmethod
    def pv(y, cfs):
        return sum(a / (1 + y) ** (t / 365) for t, a in cfs)

    def solve(self, dirty, cfs):
        lo, hi = -0.95, 20.0
        if not cfs or not dirty or dirty <= 0 or self.pv(lo, cfs) < dirty or self.pv(hi, cfs) > dirty:
            return None
        while hi - lo > 1e-12:
            mid = (lo + hi) / 2
            lo, hi = (mid, hi) if self.pv(mid, cfs) > dirty else (lo, mid)
        return (lo + hi) / 2

    def evaluate(self, d, clean=None, y=None, until=None, price=100.0):
        """Clean price % <-> yield at settlement date d; with duration (days), modified duration,
        convexity, PVBP (currency per bond)."""
        if not self.start <= d < self.mat:
            return None
        out, aci, cfs = self.outstanding(d), self.aci(d), self.cash_flows(d, until, price)
        if not cfs or (y is None and clean is None):
            return None
        if y is None:
            dirty = clean / 100 * out + aci
            y = self.solve(dirty, cfs)
            if y is None:
                return None
        else:
            dirty = self.pv(y, cfs)
            clean = (dirty - aci) / out * 100
        dur_y = sum(t / 365 * a / (1 + y) ** (t / 365) for t, a in cfs) / dirty
        conv = sum((t / 365) * (t / 365 + 1) * a / (1 + y) ** (t / 365 + 2) for t, a in cfs) / dirty
        mod = dur_y / (1 + y)
        return {"y": y, "clean": clean, "dirty": dirty, "aci": aci, "out": out, "dur": dur_y * 365, "mod": mod,
                "conv": conv, "pvbp": mod * dirty / 10000, "cfs": cfs}


# ---- the service: data, sessions, row builders ---------------------------------------------

EM_COMMON = ("emission_id emitent_id emitent_country_id subregion_id currency_id maturity_date nominal_price announced_volume_new "
             "outstanding_nominal_price remaining_outstand_amount placed_volume_new outstanding_volume document isin_code isin_code_144a "
             "state_reg_number emitent_country_name emitent_name kind_name kind_id currency_name emitent_branch_name "
             "price_of_primary_placing income_of_primary_placing status_id")


class Service:
    def __init__(self, data, idle_timeout=None):
        self.d, self.meta = data, data.get("meta", {})
        self.idle = float(idle_timeout if idle_timeout is not None else self.meta.get("idle_timeout_s", 1800))
        self.as_of = pdate(self.meta.get("as_of")) or dt.date.today()
        self.limit = int(self.meta.get("limit", 2500))
        self.lock = threading.RLock()
        self.sessions, self.pending, self.trusted, self.served, self.uploads, self.qcache = {}, {}, set(), {}, [], {}
        for key in ("countries subregions currencies kinds statuses branches emitent_types trading_grounds emitents emissions "
                    "stocks indexes index_groups event_types benchmarks index_measures dividend_periods boards").split():
            setattr(self, key, {r["id"]: r for r in data.get(key, [])})
        self.users = {u["login"].lower(): u for u in data.get("users", [])}
        self.bonds = {i: Bond(e) for i, e in self.emissions.items()}
        self.quotes = sorted(data.get("ts_quotes", []), key=lambda q: (q["emission_id"], q["trading_ground_id"], q["date"]))
        for n, q in enumerate(self.quotes, 1):
            q.setdefault("id", n)

    # sessions: cookie -> {login, device hash, last use}
    def cookie(self):
        return self.meta.get("cookie", "SESSID")

    def session_user(self, sid, auth_hash):
        """(user, 'ok' | 'none' | 'expired')."""
        if not sid:
            return None, "none"
        with self.lock:
            s = self.sessions.get(sid)
            if not s or time.time() - s["last"] > self.idle or (s["hash"] and auth_hash != s["hash"]):
                self.sessions.pop(sid, None)
                return None, "expired"
            s["last"] = time.time()
            return self.users.get(s["login"]), "ok"

    def new_session(self, user, auth_hash):
        sid, now = secrets.token_hex(16), time.time()
        with self.lock:
            for old in [k for k, s in self.sessions.items() if now - s["last"] > self.idle]:
                del self.sessions[old]
            self.sessions[sid] = {"login": user["login"].lower(), "hash": auth_hash, "last": time.time()}
        return sid

    def count_rows(self, user, n):
        if user:
            key = (user["login"].lower(), dt.date.today().strftime("%Y-%m"))
            with self.lock:
                self.served[key] = self.served.get(key, 0) + n

    # lookups
    def emission(self, ident):
        """By id or any code, case-insensitive."""
        s = str(ident or "").strip()
        if s.isdigit() and int(s) in self.emissions:
            return self.emissions[int(s)]
        return next((e for e in self.emissions.values() if s and s.lower() in
                     [str(e.get(k) or "").lower() for k in ("isin_code", "isin_code_144a", "cusip_regs", "cusip_144a", "state_reg_number")]), None)

    def name(self, table, i, lang, key="name"):
        return L(getattr(self, table).get(i), key, lang)

    def quotes_of(self, eid, gid=None):
        return [q for q in self.quotes if q["emission_id"] == eid and (not gid or q["trading_ground_id"] == gid)]

    def latest_quote(self, eid, gid=None, before=None):
        qs = [q for q in self.quotes_of(eid, gid) if pdate(q["date"]) <= (before or self.as_of)]
        return max(qs, key=lambda q: (q["date"], -self.trading_grounds.get(q["trading_ground_id"], {}).get("priority", 9))) if qs else None

    def prev_quote(self, q):
        qs = [x for x in self.quotes_of(q["emission_id"], q["trading_ground_id"]) if x["date"] < q["date"]]
        return qs[-1] if qs else None

    def em_base(self, e, lang, d=None):
        """Issue fields shared by most rows, as of date d."""
        d, b = d or self.as_of, self.bonds[e["id"]]
        em = self.emitents.get(e.get("emitent_id"), {})
        country, cur = self.countries.get(em.get("country_id"), {}), self.currencies.get(e.get("currency_id"), {})
        placed = float(e.get("placed_volume_new") or 0) + sum(float(t.get("amount") or 0) for t in e.get("tap_issues", [])
                                                              if pdate(e.get("date_of_end_placing")) < pdate(t["date"]) <= d)
        vol = max(0.0, placed - sum(float(o.get("repurchased_amount") or 0) for o in e.get("offerts", []) if pdate(o["date"]) <= d))
        puts, calls, near, cc = b.offers(d, ("put",)), b.offers(d, ("call",)), b.offers(d), b.current(d)
        r = pick(e, "document number_of_emission agents")
        r = {k: L(e, k, lang) or "" for k in r}
        r.update({k: e.get(k, "") for k in "isin_code isin_code_144a cusip_regs cusip_144a state_reg_number".split()})
        r.update(pick(e, "currency_id kind_id status_id eurobonds_nominal integral_multiple announced_volume_new placed_volume_new "
                         "price_of_primary_placing income_of_primary_placing"))
        r.update({
            "id": e["id"], "emission_id": e["id"], "currency_name": cur.get("name"), "emitent_id": em.get("id"), "emission_emitent_id": em.get("id"),
            "emitent_name": L(em, "name", lang), "emitent_full_name": L(em, "full_name", lang), "emitent_country": em.get("country_id"),
            "emitent_country_id": em.get("country_id"), "emitent_country_name": L(country, "name", lang), "subregion_id": country.get("subregion_id"),
            "emitent_branch_id": em.get("branch_id"), "emitent_branch_name": self.name("branches", em.get("branch_id"), lang),
            "emitent_type": em.get("type_id"), "emitent_type_name": self.name("emitent_types", em.get("type_id"), lang),
            "kind_name": self.name("kinds", e.get("kind_id"), lang), "status_name": self.name("statuses", e.get("status_id"), lang),
            "nominal_price": b.nom, "outstanding_nominal_price": b.outstanding(d), "outstanding_volume": vol,
            "remaining_outstand_amount": vol / b.nom * b.outstanding(d),
            "usd_volume": vol * cur["usd_rate"] if cur.get("usd_rate") else None,
            "offert_date": ts(near[0][0]) if near else None, "offert_date_put": ts(puts[0][0]) if puts else None,
            "offert_date_call": ts(calls[0][0]) if calls else None, "cupon_period": round(365 / b.freq) if b.freq else None,
            "curr_coupon_rate": cc["rate"], "floating_rate": bool(e.get("floating_rate", False)),
            "date_of_start_circulation": ts(e.get("settlement_date"))})
        for k in "registration_date settlement_date date_of_start_placing date_of_end_placing maturity_date".split():
            r[k] = ts(e.get(k))
        return r

    def grounds_full(self, eid, lang):
        return "; ".join(self.name("trading_grounds", g, lang) or "" for g in sorted({q["trading_ground_id"] for q in self.quotes_of(eid)}))

    def metrics(self, q):
        """Yields, accrued interest and risk of one quote row (cached): ytm_/yto_/ytc_ + bid/ask/last/ind."""
        key = (q["emission_id"], q["trading_ground_id"], q["date"])
        if key in self.qcache:
            return self.qcache[key]
        e, d = self.emissions[q["emission_id"]], pdate(q["date"])
        b = self.bonds[e["id"]]
        bid, ask, last = q.get("buying_quote"), q.get("selling_quote"), q.get("last_price")
        if last is not None:
            ind, ind_type = last, "Last"
        elif bid is not None and ask is not None:
            ind, ind_type = (bid + ask) / 2, "Mid"
        else:
            ind, ind_type = (bid, "Bid") if bid is not None else (ask, "Ask")
        puts, calls = b.offers(d, ("put",)), b.offers(d, ("call",))
        offer = (puts or calls or [None])[0]
        m = {"ind": ind, "ind_type": ind_type, "offer": offer, "aci": b.aci(d), "put_first": bool(puts) and (not calls or puts[0][0] <= calls[0][0])}
        for name, price in (("bid", bid), ("ask", ask), ("last", last), ("ind", ind)):
            for kind, to in (("ytm", None), ("yto", offer), ("ytc", calls[0] if calls else None)):
                r = b.evaluate(d, clean=price, until=to and to[0], price=to[1] if to else 100) if price is not None and (to or kind == "ytm") else None
                m["%s_%s" % (kind, name)] = r["y"] if r else None
                if name == "ind" and kind != "ytc":
                    m["mat" if kind == "ytm" else "off"] = r
        if m["put_first"] and m["off"]:
            m["yield"], m["yield_type"], m["dur_main"] = m["off"]["y"], "Offer", m["off"]["dur"]
        else:
            m["yield"], m["yield_type"], m["dur_main"] = m["ytm_ind"], "Maturity", m["mat"]["dur"] if m["mat"] else None
        m["g_spread"] = self.g_spread(e, d, m["yield"], m["dur_main"])
        m["t_spread"], m["t_bench"] = self.t_spread(e, d, m["ytm_ind"])
        self.qcache[key] = m
        return m

    def curve_value(self, bench, d, years):
        curves = [c for c in bench.get("curves", []) if pdate(c["date"]) <= d]
        if not curves or years is None:
            return None
        pts = sorted(max(curves, key=lambda c: c["date"])["points"])
        if years <= pts[0][0]:
            return pts[0][1]
        for (x0, y0), (x1, y1) in zip(pts, pts[1:]):
            if years <= x1:
                return y0 + (y1 - y0) * (years - x0) / (x1 - x0)
        return pts[-1][1]

    def g_spread(self, e, d, y, dur_days):
        """Basis points over the currency's benchmark curve at the duration."""
        bench = self.benchmarks.get(self.currencies.get(e.get("currency_id"), {}).get("benchmark_curve"))
        v = self.curve_value(bench, d, dur_days / 365) if bench and y is not None and dur_days else None
        return None if v is None else (y * 100 - v) * 100

    def t_spread(self, e, d, y):
        """(basis points over the currency's benchmark bond, its id)."""
        bid = self.currencies.get(e.get("currency_id"), {}).get("benchmark_bond")
        bq = self.latest_quote(bid, None, d) if bid and bid != e["id"] and y is not None else None
        by = self.metrics(bq)["ytm_ind"] if bq else None
        return (None, None) if by is None else ((y - by) * 10000, bid)

    def ts_row(self, q, lang):
        """TsQuotesByPlaceAndDate / EmissionTsQuotesByPeriod row."""
        e, d = self.emissions[q["emission_id"]], pdate(q["date"])
        base, m = self.em_base(e, lang, d), self.metrics(q)
        mat, off, bid, ask = m["mat"] or {}, m["off"] or {}, q.get("buying_quote"), q.get("selling_quote")
        money = q["volume"] * (q.get("avar_price") or m["ind"]) / 100 * base["outstanding_nominal_price"] if q.get("volume") and m["ind"] else None
        rate = self.bonds[e["id"]].current(d)["rate"]
        row = pick(q, "id trading_ground_id emission_id board_id buying_quote selling_quote open_price min_price max_price last_price "
                      "avar_price agreement_number volume")
        row.update(pick(base, "document isin_code isin_code_144a state_reg_number maturity_date currency_id currency_name"))
        both = bid is not None and ask is not None
        row.update({
            "date": ts(d), "board_name": self.name("boards", q.get("board_id"), lang), "bid_ask_spread": ask - bid if both else None,
            "mid_price": (ask + bid) / 2 if both else None, "marketprice": q.get("avar_price"), "marketprice2": q.get("avar_price"),
            "admittedquote": q.get("last_price"), "legalcloseprice": q.get("last_price"), "indicative_price": m["ind"],
            "indicative_price_type": m["ind_type"], "indicative_yield": m["yield"], "indicative_yield_type": m["yield_type"],
            "overturn": money, "volume_money": money, "clearance_profit_effect": m["ytm_ind"], "nkd": m["aci"],
            "dur": mat.get("dur"), "dur_mod": mat.get("mod"), "duration": mat.get("dur"),
            "modified_duration": mat.get("mod"), "convexity": mat.get("conv"), "pvbp": mat.get("pvbp"),
            "offer_date": ts(m["offer"][0]) if m["offer"] else None, "offer_profit_effect": off.get("y"),
            "dur_to": off.get("dur"), "dur_mod_to": off.get("mod"), "convexity_offer": off.get("conv"),
            "pvbp_offer": off.get("pvbp"), "g_spread": m["g_spread"], "t_spread": m["t_spread"], "t_spread_benchmark": m["t_bench"],
            "t_spread_benchmark_document": self.name("emissions", m["t_bench"], lang, "document"),
            "trading_ground_name": self.name("trading_grounds", q["trading_ground_id"], lang), "emission_coupon_rate": rate,
            "coupon_profit_effect": rate / m["ind"] if m["ind"] else None, "precision_emission": 2,
            "years_to_maturity": (self.bonds[e["id"]].mat - d).days / 365})
        for k in ("ytm", "yto", "ytc"):
            for out, src in (("bid", "bid"), ("offer", "ask"), ("last", "last"), ("close", "last")):
                row["%s_%s" % (k, out)] = m["%s_%s" % (k, src)]
        return row

    def last_row(self, q, lang, realtime=False):
        """EmissionTSQuotesLast row (+ TsQuotesRealtimeByEmission keys); ask/bid yields to the indicative yield's horizon."""
        m, d, b = self.metrics(q), pdate(q["date"]), self.bonds[q["emission_id"]]
        to = m["offer"] if m["put_first"] else None
        yat = lambda p: (b.evaluate(d, clean=p, until=to[0], price=to[1]) if to else b.evaluate(d, clean=p) or {}).get("y") if p is not None else None
        r = pick(q, "trading_ground_id buying_quote selling_quote")
        r.update({"trading_ground_name": self.name("trading_grounds", q["trading_ground_id"], lang), "date": ts(d),
                  "indicative_yield": m["yield"], "indicative_yield_ask": yat(q.get("selling_quote")),
                  "indicative_yield_bid": yat(q.get("buying_quote")), "indicative_price": m["ind"]})
        if realtime:
            r.update({"place_id": q["trading_ground_id"], "ytm_bid": m["ytm_bid"], "ytm_offer": m["ytm_ask"],
                      "yto_bid": m["yto_bid"], "yto_offer": m["yto_ask"], "quotation_datetime": ts_time(d, q.get("time") or self.trading_grounds.get(q["trading_ground_id"], {}).get("close_time"))})
        return r

    def map_row(self, e, gid, lang, extra=None):
        """BondmapListEmission / BondmapByWatchlist row: latest quote of e on ground gid."""
        q = self.latest_quote(e["id"], gid)
        if not q:
            return None
        m, base = self.metrics(q), self.em_base(e, lang)
        r = pick(base, "isin_code maturity_date offert_date document currency_name")
        r.update({"emission_id": e["id"], "place_id": gid, "date": ts(q["date"]), "indicative_price": m["ind"],
                  "indicative_price_type": m["ind_type"], "indicative_yield": m["yield"], "indicative_yield_type": m["yield_type"],
                  "nkd": m["aci"], "dur": (m["mat"] or {}).get("dur"), "dur_to": (m["off"] or {}).get("dur"),
                  "duration": m["dur_main"], "trading_ground_name": self.name("trading_grounds", gid, lang)}, **(extra or {}))
        return r

    def search_row(self, e, lang):
        r, q = self.em_base(e, lang), self.latest_quote(e["id"])
        r.update({"isin_code_3": "", "emission_wkn_code": "", "emission_wkn_code_144a": "", "more": "", "trading_grounds_full": self.grounds_full(e["id"], lang)})
        if q:
            m = self.metrics(q)
            r.update({"trading_ground_name": self.name("trading_grounds", q["trading_ground_id"], lang), "tradings_maxdate": ts(q["date"]),
                      "tradings_indicative_price": m["ind"], "tradings_yield_effect": m["yield"], "tradings_duration": m["dur_main"]})
        return r

    def event_rows(self, e, lang):
        """Calendar events of one issue: coupon 1, put 2, call 3, redemption 4, placement 5, amortisation 6,
        tap issue 10 and its order book 12, plus the issue's explicit `events` (any event type id)."""
        base, b = self.em_base(e, lang), self.bonds[e["id"]]
        common = dict(pick(base, EM_COMMON), emission_currency_id=base["currency_id"], bookrunners=base["agents"])
        rows = []

        def add(eid, day, **kw):
            rows.append(dict(common, event_id=eid, event_name=self.name("event_types", eid, lang), event_date=ts(day), **kw))
        for f in b.flows:
            rec = ts(f["date"] - dt.timedelta(days=1))
            if f["coupon"]:
                add(1, f["date"], flow_cupon_rate=f["rate"] / 100, flow_cupon_sum=f["coupon"], flow_record_date=rec,
                    flow_actual_payment_date=ts(f["date"]) if f["date"] <= self.as_of else None)
            if f["red"] and f["date"] != b.mat:
                add(6, f["date"], flow_redemtion=f["red"], flow_record_date=rec)
        add(4, b.mat, flow_redemtion=b.flows[-1]["red"])
        for o in e.get("offerts", []):
            add(3 if o.get("type") == "call" else 2, o["date"], event_date2=ts(o.get("until_date")), offert_price=o.get("price"),
                offert_type=o.get("option_type_id"), offert_type_name=L(o, "option_type", lang), offert_date_open=ts(o.get("date_open")),
                offert_date_close=ts(o.get("date_close")), offert_notice_period=(pdate(o["date"]) - pdate(o["date_open"])).days if o.get("date_open") else None, repurchased_amount=o.get("repurchased_amount"))
        add(5, e.get("date_of_start_placing"), event_date2=ts(e.get("date_of_end_placing")), initial_placement_volume=e.get("placed_volume_new"))
        for t in e.get("tap_issues", []):
            times = {"book_opening_time": ts_text(t.get("book_opening_time")), "book_closing_time": ts_text(t.get("book_closing_time"))}
            add(10, t["date"], emission_tap_issues_amount=t.get("amount") or t.get("issue_amount"), **times)
            if t.get("book_opening_date"):
                add(12, t["book_opening_date"], event_date2=ts(t.get("book_closing_date")), low_yield_guidance=t.get("cutoff_yield"),
                    high_yield_guidance=t.get("yield"), **times)
        for x in e.get("events", []):
            add(x["event_id"], x["date"], event_date2=ts(x.get("date2")),
                **{k: v for k, v in x.items() if k not in ("event_id", "date", "date2", "name", "name_eng")})
            if L(x, "name", lang):
                rows[-1]["event_name"] += ": " + L(x, "name", lang)
        return rows

    def stock_rows(self, s, gid, lang, d_from=None, d_to=None):
        """StockTrading rows; change_N_day from the last trade at least N days earlier (1: the previous trade)."""
        rows = sorted((t for t in self.d.get("stock_tradings", []) if t["stock_id"] == s["id"] and (not gid or t["trading_ground_id"] == gid)),
                      key=lambda t: (t["trading_ground_id"], t["date"]))
        cur, out = self.currencies.get(s.get("currency_id"), {}), []
        for i, t in enumerate(rows):
            d = pdate(t["date"])
            if (d_from and d < d_from) or (d_to and d > d_to):
                continue
            same = [x for x in rows[:i] if x["trading_ground_id"] == t["trading_ground_id"]]

            def change(days):
                ref = [x for x in same if days == 1 or pdate(x["date"]) <= d - dt.timedelta(days=days)]
                return t["last_price"] / ref[-1]["last_price"] - 1 if ref and ref[-1].get("last_price") and t.get("last_price") else None
            g = next((x for x in s.get("grounds", []) if x["trading_ground_id"] == t["trading_ground_id"]), {})
            r = pick(t, "trading_ground_id buying_quote selling_quote last_price open_price max_price min_price avar_price overturn agreement_number")
            r.update({"id": s["id"] * 10000 + i, "date": ts(d), "place_id": t["trading_ground_id"], "ticker": g.get("ticker"),
                      "trading_ground_name": self.name("trading_grounds", t["trading_ground_id"], lang), "emission_id": s["id"],
                      "change_1_day": change(1), "change_30_day": change(30), "change_365_day": change(365),
                      "currency_id": s.get("currency_id"), "currency_name": cur.get("name"),
                      "capitalization": t["last_price"] * s["announced_volume"] if t.get("last_price") and s.get("announced_volume") else None})
            out.append(r)
        return out

    def link(self, path, lang):
        return self.meta.get("site_en" if lang == "eng" else "site_ru", "https://site-ru.example/").rstrip("/") + "/" + path


# ---- JSON query of emissions/search and events_search ---------------------------------------
# {"filters":[{"field":F,"op":OP,"value":V}], "fields":[...], "sort":[{"field":F,"dir":"asc|desc"}], "limit":N, "offset":N}
# OP: eq ne in nin lt lte gt gte between like isnull; dates as YYYY-MM-DD. Short forms: date_from, date_to,
# event_ids, country_ids, subregion_ids, kind_ids, currency_ids, emitent_ids, emission_ids, status_ids, watchlist:true.

SHORT = {"event_ids": "event_id", "country_ids": "emitent_country_id", "subregion_ids": "subregion_id", "kind_ids": "kind_id",
         "currency_ids": "currency_id", "emitent_ids": "emitent_id", "emission_ids": "emission_id", "status_ids": "status_id"}


def norm(v):
    if isinstance(v, str) and re.fullmatch(r"\d{4}-\d{2}-\d{2}", v.strip()):
        return ts(v)
    if isinstance(v, str) and re.fullmatch(r"-?\d+(\.\d+)?", v.strip()):
        return float(v)
    return v


def match(row, f):
    field, op, value = f.get("field"), str(f.get("op", "eq")).lower(), f.get("value")
    if not isinstance(field, str):
        raise ApiError(E_PARAM, "filter without field")
    have, h = row.get(field), norm(row.get(field))
    if op == "isnull":
        return (have in (None, "")) == bool(True if value is None else value)
    if op == "like":
        return have is not None and str(value or "").lower() in str(have).lower()
    if op in ("in", "nin"):
        vals = [norm(v) for v in (value if isinstance(value, list) else re.split(r"[;,]", str(value))) if v != ""]
        return (h in vals) == (op == "in")
    if op == "between":
        if not isinstance(value, list) or len(value) != 2:
            raise ApiError(E_PARAM, "between needs two values")
        lo, hi = norm(value[0]), norm(value[1])
        return h is not None and not isinstance(h, str) and (lo is None or h >= lo) and (hi is None or h <= hi)
    v = norm(value)
    same = h == v or (isinstance(h, str) and isinstance(v, str) and h.lower() == v.lower())
    if op in ("eq", "ne"):
        return same == (op == "eq")
    if op not in ("lt", "lte", "gt", "gte"):
        raise ApiError(E_PARAM, "unknown op " + op)
    if h is None or isinstance(h, str) != isinstance(v, str):
        return False
    return {"lt": h < v, "lte": h <= v, "gt": h > v, "gte": h >= v}[op]


# ---- routes: (parent, method) -> handler(ctx) -> rows -------------------------------------------

ROUTES = {}


def route(parent, method, kind="list"):
    def deco(fn):
        ROUTES[(parent, method)] = (fn, kind)
        return fn
    return deco


class Ctx:
    def __init__(self, svc, lang, sections, body, ctype, user):
        self.svc, self.lang, self.sections, self.body, self.ctype, self.user = svc, lang, sections, body, ctype, user
        self.limit, self.offset, self.total = svc.limit, 0, None

    def s(self, i):
        return self.sections[i].strip() if i < len(self.sections) else ""

    def int(self, i):
        if not re.fullmatch(r"-?\d+", self.s(i)):
            raise ApiError(E_PARAM, "section %d must be an integer" % (i + 1))
        return int(self.s(i))

    def date(self, i, required=True):
        d = pdate(self.s(i))
        if required and not d:
            raise ApiError(E_PARAM, "section %d must be a date" % (i + 1))
        return d

    def need(self, i):
        if not self.s(i):
            raise ApiError(E_PARAM, "section %d is empty" % (i + 1))
        return self.s(i)

    def json(self):
        try:
            q = json.loads(self.body.decode("utf-8-sig"))
        except (ValueError, UnicodeDecodeError):
            q = None
        if not isinstance(q, dict):
            raise ApiError(E_PARAM, "body must be a JSON object")
        return q

    def query(self, rows, q, date_field=None):
        filters = list(q.get("filters") or [])
        filters += [{"field": f, "op": "in", "value": q[k]} for k, f in SHORT.items() if q.get(k) not in (None, "", [])]
        if date_field and (q.get("date_from") or q.get("date_to")):
            filters.append({"field": date_field, "op": "between", "value": [q.get("date_from"), q.get("date_to")]})
        out = [r for r in rows if all(match(r, f) for f in filters if isinstance(f, dict))]
        for s in reversed(q.get("sort") or []):
            fld = s.get("field")
            out.sort(key=lambda r: (r.get(fld) is None, str(r.get(fld)).lower() if isinstance(r.get(fld), str) else norm(r.get(fld)) or 0),
                     reverse=str(s.get("dir", "asc")).lower() == "desc")
        fields = q.get("fields")
        if fields is not None and (not isinstance(fields, list) or len(fields) > MAX_FIELDS):
            raise ApiError(E_FIELDS if isinstance(fields, list) else E_PARAM, "fields")
        try:
            self.limit, self.offset = int(q.get("limit") or self.svc.limit), int(q.get("offset") or 0)
        except (TypeError, ValueError):
            raise ApiError(E_PARAM, "limit/offset")
        self.total, out = len(out), out[self.offset:self.offset + min(self.limit, self.svc.limit)]
        return [{k: r.get(k) for k in fields} for r in out] if fields else out

    def wl(self, part):
        return ((self.user or {}).get("watchlist") or {}).get(part, [])


def named(c, table, key="name", extra=""):
    """{id, name (and title)} rows of a dictionary table, sorted by name."""
    rows = [dict(pick(x, extra), id=x["id"], **{key: L(x, "name", c.lang)}) for x in getattr(c.svc, table).values()]
    return sorted(rows, key=lambda r: str(r[key]).lower())


@route("trading_grounds", "global_only")
def r_grounds(c):
    return [dict(pick(g, "id country_id mic acronym"), name=L(g, "name", c.lang), full_name=L(g, "full_name", c.lang),
                 country_name=c.svc.name("countries", g.get("country_id"), c.lang)) for g in c.svc.trading_grounds.values()]


route("dictionary", "trading_grounds")(r_grounds)


@route("trading_grounds", "sort_by_name_with_quotes")
def r_grounds_quotes(c):
    ids = {q["trading_ground_id"] for q in c.svc.quotes}
    return sorted(({"id": g["id"], "name": L(g, "name", c.lang), "quotelist_id": g.get("quotelist_id"),
                    "quotelist_name": L(g, "quotelist_name", c.lang)} for g in c.svc.trading_grounds.values() if g["id"] in ids),
                  key=lambda r: r["name"].lower())


@route("emitents", "search_ratings_agencies_dictionary", kind="obj")
def r_agencies(c):
    return [{"rating_agency_id": a["rating_agency_id"], "rating_agency_name": L(a, "rating_agency_name", c.lang), "is_default": bool(a.get("is_default")),
             "rating_scales": [{"id": s["id"], "name": L(s, "name", c.lang), "is_default": bool(s.get("is_default"))} for s in a["rating_scales"]]}
            for a in c.svc.d.get("rating_agencies", []) if a.get("rating_scales")]


@route("mutual_funds", "investment_funds_list")
def r_funds(c):
    return [dict(pick(f, "id reg_number ISIN"), fund_name=L(f, "fund_name", c.lang), comp_name=L(f, "comp_name", c.lang))
            for f in c.svc.d.get("mutual_funds", [])]


for _p, _m, _t, _x in (("dictionary", "countries", "countries", "subregion_id"), ("countries", "sort_by_name", "countries", "subregion_id"),
                       ("dictionary", "subregions", "subregions", ""), ("subregions", "items", "subregions", "")):
    route(_p, _m)(lambda c, _t=_t, _x=_x: named(c, _t, extra=_x))
for _m, _t in (("branches", "branches"), ("emission_kinds", "kinds"), ("index_measure", "index_measures")):
    route("dictionary", _m)(lambda c, _t=_t: [dict(r, title=r["name"]) for r in named(c, _t)])


@route("emission_events", "events_search_dictionary")
def r_event_dict(c):
    table = {"emitent_subregion": "subregions", "emitent_country": "countries", "emitent_types": "emitent_types",
             "emitent_branch": "branches", "emission_kinds": "kinds", "event_types": "event_types"}.get(c.need(0))
    if not table:
        raise ApiError(E_PARAM, "unknown dictionary " + c.s(0))
    return [dict(r, title=r["name"]) for r in named(c, table)]


# issuers

def emitent_row(c, em):
    return dict(pick(em, "id inn ogrn lei country_id"), name=L(em, "name", c.lang), full_name=L(em, "full_name", c.lang),
                country_name=c.svc.name("countries", em.get("country_id"), c.lang))


def stock_codes(s):
    return [str(x).lower() for x in [s["id"], s.get("isin"), s.get("cusip"), s.get("sedol"), s.get("state_reg_number")]
            + [g.get("ticker") for g in s.get("grounds", [])] if x]


@route("emitents", "suggest")
def r_emitent_suggest(c):
    q = c.need(0).lower()
    return [emitent_row(c, em) for em in c.svc.emitents.values()
            if any(q in str(em.get(k) or "").lower() for k in ("name", "name_eng", "full_name", "full_name_eng", "inn", "ogrn", "lei"))]


@route("emitents", "get_info_by_emission_code")
def r_emitent_by_code(c):
    code, e = c.need(0).lower(), c.svc.emission(c.s(0))
    ids = ([e["emitent_id"]] if e else []) + [s["emitent_id"] for s in c.svc.stocks.values() if code in stock_codes(s)]
    return [emitent_row(c, c.svc.emitents[i]) for i in dict.fromkeys(ids) if i in c.svc.emitents]


# issues

def emission_arg(c, i):
    e = c.svc.emissions.get(c.int(i))
    if not e:
        raise ApiError(E_NOT_FOUND, "emission %s" % c.s(i))
    return e


@route("emissions", "suggest2")
def r_suggest2(c):
    term, out = c.need(0).lower(), []
    for e in c.svc.emissions.values():
        em = c.svc.emitents.get(e["emitent_id"], {})
        hits = [(k.replace("_eng", ""), str(e[k]), False) for k in ("document", "document_eng", "number_of_emission", "number_of_emission_eng",
                "isin_code", "isin_code_144a", "cusip_regs", "cusip_144a", "state_reg_number") if term in str(e.get(k) or "").lower()]
        hits += [("emitent_" + k.replace("_eng", ""), str(em[k]), True) for k in ("name", "name_eng", "full_name", "full_name_eng")
                 if term in str(em.get(k) or "").lower()]
        if hits:
            out.append({"id": e["id"], "emitent_id": e["emitent_id"], "status_id": e.get("status_id"), "document": L(e, "document", c.lang),
                        "number_of_emission": L(e, "number_of_emission", c.lang), "emitent_name": L(em, "name", c.lang),
                        "status_name": c.svc.name("statuses", e.get("status_id"), c.lang), "is_emitent": hits[0][2],
                        "matched_param": hits[0][0], "matched_value": hits[0][1]})
    return out


@route("emissions", "emission_find")
def r_find(c):
    e = c.svc.emission(c.need(0))
    return [dict({k: e.get(k, "") for k in "state_reg_number isin_code isin_code_144a cusip_regs cusip_144a".split()},
                 emission_id=e["id"], status_id=e.get("status_id"))] if e else []


@route("emissions", "item")
def r_item(c):
    e = emission_arg(c, 0)
    r = c.svc.em_base(e, c.lang)
    basis = c.svc.bonds[e["id"]].basis
    r["trading_grounds_full"] = c.svc.grounds_full(e["id"], c.lang)
    r["emission_cupon_basis_title"] = {"period": ("Купон за период", "Period coupon")}.get(basis, ("Act/365", "Act/365"))[c.lang == "eng"]
    for prefix, ratings in (("rating_emission_", e.get("ratings")), ("rating_emitent_", c.svc.emitents[e["emitent_id"]].get("ratings"))):
        r.update({prefix + k: v for k, v in (ratings or {}).items()})
    return [r]


def last_rows(c, realtime=False):
    e = emission_arg(c, 0)
    qs = [c.svc.latest_quote(e["id"], g) for g in sorted({q["trading_ground_id"] for q in c.svc.quotes_of(e["id"])})]
    rows = [c.svc.last_row(q, c.lang, realtime) for q in qs if q]
    return sorted(rows, key=lambda r: -r["quotation_datetime"]) if realtime else rows


route("emissions", "emission_tsquotes_last")(last_rows)
route("tsquotations", "realtime_by_emission")(lambda c: last_rows(c, True))


def mp_rows(c, eids, with_emission=False):
    svc, latest, out = c.svc, {}, []
    for m in svc.d.get("mp_quotes", []):
        k = (m["emission_id"], m["participant_id"])
        if m["emission_id"] in eids and pdate(m["date"]) <= svc.as_of and (k not in latest or m["date"] > latest[k]["date"]):
            latest[k] = m
    for (eid, pid), m in sorted(latest.items()):
        b, d = svc.bonds[eid], pdate(m["date"])
        r = dict(pick(m, "ask bid last"), emitent_id=pid, name_of_emitent=svc.name("emitents", pid, c.lang), date=ts(d))
        r.update({"yield_" + k: (b.evaluate(d, clean=m[k]) or {}).get("y") if m.get(k) is not None else None for k in ("ask", "bid", "last")})
        if not with_emission:  # an issue's own dealer quotes carry yields in percent (Sheets/Issue.cs writes them as received)
            r.update({k: v * 100 for k, v in r.items() if k.startswith("yield_") and v is not None})
        if with_emission:
            r.update(pick(svc.em_base(svc.emissions[eid], c.lang), "emission_id isin_code isin_code_144a state_reg_number maturity_date currency_id "
                          "currency_name document emitent_country_name emitent_name kind_name status_name number_of_emission nominal_price "
                          "integral_multiple outstanding_nominal_price status_id"), emission_coupon_rate=b.current(svc.as_of)["rate"])
        out.append(r)
    return out


route("emissions", "emission_mpquotes")(lambda c: mp_rows(c, [emission_arg(c, 0)["id"]]))


@route("emissions", "emission_flow")
def r_flow(c):
    return [{"coupon_num": f["num"], "date": ts(f["date"]), "actual_payment_date": ts(f["date"]) if f["date"] <= c.svc.as_of else None,
             "record_date": ts(f["date"] - dt.timedelta(days=1)), "cupon_rate": f["rate"] / 100, "cupon_sum": f["coupon"],
             "redemtion": f["red"] or None} for f in c.svc.bonds[emission_arg(c, 0)["id"]].flows]


@route("emissions", "emission_offerts")
def r_offerts(c):
    e = emission_arg(c, 0)
    fields = c.json().get("fields") if c.body else None
    if fields is not None and (not isinstance(fields, list) or len(fields) > MAX_FIELDS):
        raise ApiError(E_FIELDS if isinstance(fields, list) else E_PARAM, "fields")
    rows = [dict({k: ts(o.get(k)) for k in ("date", "until_date", "date_open", "date_close")}, type=L(o, "option_type", c.lang) or o.get("type"),
                 option_type=L(o, "option_type", c.lang), option_type_id=o.get("option_type_id"), benchmark_spread=o.get("benchmark_spread", ""),
                 more=L(o, "more", c.lang) or "", price=o.get("price"), repurchased_amount=o.get("repurchased_amount"))
            for o in sorted(e.get("offerts", []), key=lambda o: o["date"])]
    return [{k: r.get(k) for k in fields} for r in rows] if fields else rows


@route("emissions", "emission_tap_issues")
def r_taps(c):
    e = emission_arg(c, 0)
    return [dict(pick(t, "id issue_amount bids amount settlement_duration cutoff_price cutoff_yield price yield"),
                 date=ts(t["date"]), book_opening_date=ts(t.get("book_opening_date")), book_closing_date=ts(t.get("book_closing_date")),
                 book_opening_time=ts_text(t.get("book_opening_time")), book_closing_time=ts_text(t.get("book_closing_time")),
                 placement_type_name=L(t, "placement_type_name", c.lang), placement_status_name=L(t, "placement_status_name", c.lang),
                 isin_code=e.get("isin_code", ""), info=L(t, "info", c.lang) or "") for t in e.get("tap_issues", [])]


@route("emissions", "emission_participation_tap_issues")
def r_tap_part(c):
    tid = c.int(0)
    taps = [t for e in c.svc.emissions.values() for t in e.get("tap_issues", []) if t["id"] == tid]
    return [dict(pick(p, "emitent_id status_id"), emitent_name=c.svc.name("emitents", p["emitent_id"], c.lang), status_name=L(p, "status_name", c.lang),
                 hide_participant=p.get("hide_participant", 0)) for t in taps for p in t.get("participants", [])]


@route("emissions", "emission_tsquotes_by_period")
def r_tsq_period(c):
    d1, d2, e, gid = c.date(0), c.date(1), emission_arg(c, 2), c.int(3) if c.s(3) else 0
    qs = sorted((q for q in c.svc.quotes_of(e["id"], gid) if d1 <= pdate(q["date"]) <= d2), key=lambda q: (q["date"], q["trading_ground_id"]))
    return [c.svc.ts_row(q, c.lang) for q in qs]


@route("tsquotations", "by_place_and_date")
def r_by_place(c):
    d, gid = c.date(0), c.int(1)
    return [c.svc.ts_row(q, c.lang) for q in c.svc.quotes if q["trading_ground_id"] == gid and pdate(q["date"]) == d]


@route("emissions", "latest_placings")
def r_latest(c):
    cs, rs, ks = id_list(c.s(0)), id_list(c.s(1)), id_list(c.s(2))
    rows = [c.svc.em_base(e, c.lang) for e in c.svc.emissions.values()]
    rows = [r for r in rows if (not cs or r["emitent_country_id"] in cs) and (not rs or r["subregion_id"] in rs) and (not ks or r["kind_id"] in ks)]
    return sorted(rows, key=lambda r: -(r["date_of_end_placing"] or 0))


route("emissions", "search")(lambda c: c.query([c.svc.search_row(e, c.lang) for e in c.svc.emissions.values()], c.json()))


@route("emissions", "events_search")
def r_events(c):
    q = c.json()
    rows = [r for e in c.svc.emissions.values() for r in c.svc.event_rows(e, c.lang)]
    if q.get("watchlist"):
        ids = {w["emission_id"] for w in c.wl("emissions")}
        rows = [r for r in rows if r["emission_id"] in ids]
    return c.query(rows, dict(q, sort=q.get("sort") or [{"field": "event_date"}]), "event_date")


route("emission_events", "events_search")(r_events)


# bond calculator: {identifier}/{price or yield %}/{date}

def calc(c, mode):
    svc, e, value, d = c.svc, c.svc.emission(c.need(0)), num(c.need(1)), c.date(2)
    if not e or value is None:
        raise ApiError(E_NOT_FOUND if not e else E_PARAM, "identifier or value")
    b = svc.bonds[e["id"]]
    offer = (b.offers(d) or [None])[0]
    to_offer = lambda **kw: b.evaluate(d, until=offer[0], price=offer[1], **kw) if offer else None
    if mode == "price":
        mat, off = b.evaluate(d, clean=value), to_offer(clean=value)
    elif mode == "ytm":
        mat = b.evaluate(d, y=value / 100)
        off = to_offer(clean=mat["clean"]) if mat else None
    else:
        off = to_offer(y=value / 100)
        mat = b.evaluate(d, clean=off["clean"]) if off else None
    if not mat or (mode == "yto" and not off):
        raise ApiError(E_NOT_FOUND, "not computable for this issue and date")
    f, years, o = b.period(d), (b.mat - d).days / 365, off or {}
    clean_cur = mat["clean"] / 100 * mat["out"]
    annual = b.current(d)["rate"] / 100 * mat["out"]
    nom = lambda y: ((1 + y) ** (1 / b.freq) - 1) * b.freq if y is not None and b.freq else y
    simple = lambda r, yrs: (sum(a for _, a in r["cfs"]) - r["dirty"]) / r["dirty"] / yrs if r and yrs > 0 else None
    g, (t, tb) = svc.g_spread(e, d, mat["y"], mat["dur"]), svc.t_spread(e, d, mat["y"])
    yrs_o = (offer[0] - d).days / 365 if offer else None
    return [{"Date": ts(d), "EmissionId": e["id"], "CleanPricePercent": mat["clean"], "CleanPriceCurrency": clean_cur,
             "DirtyPricePercent": mat["dirty"] / mat["out"] * 100, "DirtyPriceCurrency": mat["dirty"],
             "OutstandingNominal": mat["out"], "CurrentCouponSum": f["coupon"] if f else None,
             "PutCallDate": offer[0].isoformat() if offer else "", "PutCallDateVrf": offer[0].isoformat() if offer else "",
             "PutCallTypeId": offer[2].get("option_type_id") if offer else None, "PutCallTypeName": L(offer[2], "option_type", c.lang) if offer else "",
             "ACI": mat["aci"], "YTMeff": mat["y"], "YTOeff": o.get("y"), "CY": annual / clean_cur,
             "ACY": annual / clean_cur + (100 - mat["clean"]) / mat["clean"] / years,
             "DurationToMaturityDays": mat["dur"], "DurationToPutCallDays": o.get("dur"),
             "ModifiedDurationToMaturity": mat["mod"], "ModifiedDurationToPutCall": o.get("mod"),
             "PVBPToMaturity": mat["pvbp"], "PVBPToPutCall": o.get("pvbp"),
             "ConvexityToMaturity": mat["conv"], "ConvexityToPutCall": o.get("conv"),
             "GSpread": g, "TSpread": t, "TSpreadBenchmark": tb, "TSpreadBenchmarkName": svc.name("emissions", tb, c.lang, "document") or "",
             "CurrentCouponDayCount": (f["date"] - f["start"]).days if f else None, "CurrentCouponDaysFromStart": (d - f["start"]).days if f else None,
             "CurrentCouponDaysToEnd": (f["date"] - d).days if f else None, "YearsToMaturity": years,
             "YTMnom": nom(mat["y"]), "YTMsimple": simple(mat, years), "YTOnom": nom(o.get("y")), "YTOsimple": simple(off, yrs_o),
             "DurationToMaturityYears": mat["dur"] / 365, "DurationToPutCallYears": o["dur"] / 365 if off else None,
             "YearsToPutCall": yrs_o, "ZSpreadGCurve": g, "ZSpreadSwap": None, "Currency": e.get("currency_id"),
             "CurrencyName": svc.currencies.get(e.get("currency_id"), {}).get("name")}]


for _m, _mode in (("ByRelCleanPrice", "price"), ("ByYeldToMaturityEff", "ytm"), ("ByYeldToOffertEff", "yto")):
    route("bondcalc", _m)(lambda c, _mode=_mode: calc(c, _mode))


# indexes

def index_values(c, ids, d1, d2, with_name=True):
    rows = []
    for v in c.svc.d.get("index_values", []):
        if v["index_id"] in ids and d1 <= pdate(v["date"]) <= d2:
            rows.append({"type_id": v["index_id"], "value": v["value"], "date": ts(v["date"]), "time": ts_time(v["date"], v.get("time", "00:00"))})
            if with_name:
                rows[-1]["type_name"] = c.svc.name("indexes", v["index_id"], c.lang)
    return rows


@route("indexes", "suggest")
def r_idx_suggest(c):
    q = c.need(0).lower()
    return [{"id": i["id"], "group_id": i.get("group_id"), "name": L(i, "name", c.lang)} for i in c.svc.indexes.values()
            if q in str(i.get("name")).lower() or q in str(i.get("name_eng")).lower()]


route("indexes", "archive_values")(lambda c: index_values(c, [c.int(2)], c.date(0), c.date(1)))
route("indexes", "group_items")(lambda c: [{"id": i["id"], "name": L(i, "name", c.lang)} for i in c.svc.indexes.values()
                                           if i.get("group_id") in id_list(c.s(0))])
route("indexes", "group_archive_values")(lambda c: index_values(c, [i for i, x in c.svc.indexes.items() if x.get("group_id") == c.int(2)],
                                                                c.date(0), c.date(1), False))
route("significant_cb_indexes", "groups")(lambda c: [{"id": g["id"], "name": L(g, "name", c.lang)} for g in c.svc.d.get("index_groups", [])])


@route("significant_cb_indexes", "last_value")
def r_cb_last_value(c):
    """Latest value of each index of the groups given ("1,2"): {index_group_id, type_id, type, value, date}."""
    gids, out = id_list(c.need(0)), []
    for i in c.svc.indexes.values():
        vals = sorted((v for v in c.svc.d.get("index_values", []) if v["index_id"] == i["id"]), key=lambda v: v["date"])
        if i.get("group_id") in gids and vals:
            out.append({"index_group_id": i["group_id"], "type_id": i["id"], "type": L(i, "name", c.lang), "value": vals[-1]["value"], "date": ts(vals[-1]["date"])})
    return out


# bond maps and benchmarks

@route("bondmaps", "preconfigured")
def r_maps(c):
    return [{"id": m["id"], "name": L(m, "name", c.lang), "trading_ground_id": m.get("trading_ground_id"),
             "trading_ground_name": c.svc.name("trading_grounds", m.get("trading_ground_id"), c.lang)} for m in c.svc.d.get("bondmaps", [])]


@route("bondmaps", "bondmap_list_emissions")
def r_map_items(c):
    m = next((x for x in c.svc.d.get("bondmaps", []) if x["id"] == c.int(0)), None)
    if not m:
        raise ApiError(E_NOT_FOUND, "bond map " + c.s(0))
    extra = {"yield_curves_name": L(m, "yield_curves_name", c.lang), "yield_curves_color": m.get("yield_curves_color", "")}
    rows = [c.svc.map_row(c.svc.emissions[i], m["trading_ground_id"], c.lang, extra) for i in m.get("emission_ids", []) if i in c.svc.emissions]
    return [r for r in rows if r]


def stored_queries(c, key):
    """Shared entries of the data file's `key` list plus the user's own: {id, name, query as JSON text} (rows are flat)."""
    return [{"id": q["id"], "name": L(q, "name", c.lang), "query": json.dumps(strip_empty_lists(q.get("query") or {}), ensure_ascii=False)}
            for q in c.svc.d.get(key, []) + c.user.get(key, [])]


route("bondmaps", "custom")(lambda c: stored_queries(c, "custom_bondmaps"))
route("bondmaps", "benchmarks_supported_list")(lambda c: [dict(pick(b, "id currency_id"), name=L(b, "name", c.lang),
                                                              currency_name=c.svc.name("currencies", b.get("currency_id"), c.lang))
                                                         for b in c.svc.benchmarks.values()])


route("curves", "curves_list", kind="obj")(lambda c: [dict(pick(b, "id currency_id"), name=L(b, "name", c.lang),
                                                                dates=[x["date"] for x in b.get("curves", [])]) for b in c.svc.benchmarks.values()])


@route("bondmaps", "benchmarks_values")
def r_bench_values(c):
    b, d = c.svc.benchmarks.get(c.int(0)), c.date(1)
    if not b:
        raise ApiError(E_NOT_FOUND, "benchmark " + c.s(0))
    curves = [x for x in b.get("curves", []) if pdate(x["date"]) <= d]
    return [{"duration": p[0] * 365, "value": p[1]} for p in sorted(max(curves, key=lambda x: x["date"])["points"])] if curves else []


route("bondmaps", "by_watchlist")(lambda c: [r for r in (c.svc.map_row(c.svc.emissions[w["emission_id"]], w.get("place_id"), c.lang)
                                                         for w in c.wl("emissions") if w["emission_id"] in c.svc.emissions) if r])


# shares

def stock_arg(c, i):
    s = c.svc.stocks.get(c.int(i))
    if not s:
        raise ApiError(E_NOT_FOUND, "stock " + c.s(i))
    return s


@route("stocks", "suggest", kind="obj")
def r_stock_suggest(c):
    q = c.need(0).lower()
    return [{"id": s["id"], "name": L(s, "stock_name", c.lang), "isin": s.get("isin", ""), "url": c.svc.link("stocks/%d" % s["id"], c.lang),
             "trading_grounds": [{"id": g["trading_ground_id"], "name": c.svc.name("trading_grounds", g["trading_ground_id"], c.lang) or "",
                                  "ticker": g.get("ticker", "")} for g in s.get("grounds", [])]}
            for s in c.svc.stocks.values() if any(q in x for x in stock_codes(s) + [str(s.get(k)).lower() for k in ("stock_name", "stock_name_eng")])]


route("stocks", "stock_find")(lambda c: [{"id": s["id"], "isin": s.get("isin", ""), "name": L(s, "stock_name", c.lang)}
                                         for s in c.svc.stocks.values() if c.need(0).lower() in stock_codes(s)])


@route("stocks", "item")
def r_stock_item(c):
    s = stock_arg(c, 0)
    r = {k: s.get(k, "") for k in "isin cusip sedol state_reg_number number_of_emission".split()}
    r.update(pick(s, "id nominal_price announced_volume"), event_id=s["id"], string_id=str(s["id"]), stock_name=L(s, "stock_name", c.lang),
             stocks_kinds_name=L(s, "kind_name", c.lang), currency_name=c.svc.name("currencies", s.get("currency_id"), c.lang),
             emitents_name=c.svc.name("emitents", s["emitent_id"], c.lang))
    return [r]


@route("stocks", "stock_tradings")
def r_stock_tradings(c):
    """The data is a snapshot as of meta.as_of: a period ending on the real today is read as one ending on as_of."""
    d1, d2 = c.date(1), c.date(2)
    shift = d2 - c.svc.as_of if d2 == dt.date.today() else dt.timedelta(0)
    return c.svc.stock_rows(stock_arg(c, 0), None, c.lang, d1 - shift, d2 - shift)


route("stocks", "trading_grounds_white_list_priority")(lambda c: [{"trading_ground_id": g["id"], "priority": g.get("priority")}
                                                                  for g in [c.svc.trading_grounds.get(c.int(0))] if g])


@route("stocks", "stock_dividends")
def r_dividends(c):
    s = stock_arg(c, 0)
    return [dict(pick(v, "id year summ recommended_by_bod approved_by_gms rejected"), stocks_dividends_periods_id=v.get("period_id"),
                 stocks_id=s["id"], date_of_close_list=ts(v.get("date_of_close_list")), date_of_close_list_dividends=ts(v.get("date_of_close_list")),
                 date_of_ex_dividend=ts(v.get("date_of_ex_dividend")), currency_id=s.get("currency_id"),
                 currency_name=c.svc.name("currencies", s.get("currency_id"), c.lang),
                 dividends_periods_name=c.svc.name("dividend_periods", v.get("period_id"), c.lang),
                 **{k: v.get(k, "") for k in ("announcement_date", "approval_date", "payment_date")})
            for v in c.svc.d.get("stock_dividends", []) if v["stock_id"] == s["id"]]


@route("stocks", "search_dictionary")
def r_stock_dict(c):
    names, out = c.svc.d.get("stock_search_dictionaries", {}), []
    for field in [f.strip() for f in c.need(0).split(",") if f.strip()]:
        if field not in names:
            raise ApiError(E_PARAM, "unknown field " + field)
        out += [{"id": x["id"], "title": L(x, "name", c.lang), "field": field} for x in c.svc.d.get(names[field], [])]
    return out


# the user's own data: saved queries, watchlist

@route("uss", "BondSearch")
def r_saved(c):
    if c.s(0) and c.s(0) != str(c.user.get("contact_id")):
        raise ApiError(E_PARAM, "contact id is not the signed-in user's")
    return stored_queries(c, "saved_queries")


@route("watchlist", "sort_by_status")
def r_wl_bonds(c):
    svc, lang, out = c.svc, c.lang, []
    for w in c.wl("emissions"):
        e = svc.emissions.get(w["emission_id"])
        if not e:
            continue
        b, em, base, gid = svc.bonds[e["id"]], svc.emitents.get(e["emitent_id"], {}), svc.em_base(e, lang), w.get("place_id")
        q = svc.latest_quote(e["id"], gid) or {}
        prev = svc.prev_quote(q) if q else None
        m, pm = svc.metrics(q) if q else {}, svc.metrics(prev) if prev else {}
        mat = m.get("mat") or {}
        nxt = next((f for f in b.flows if f["date"] > svc.as_of), None) or {}
        cur = svc.currencies.get(e.get("currency_id"), {})
        price_cur = m["ind"] / 100 * base["outstanding_nominal_price"] if m.get("ind") else None
        r = {"wl." + k: q.get(src) for k, src in (("tradings_id", "id"), ("tradings_admittedquote", "last_price"), ("tradings_avar_price", "avar_price"),
             ("tradings_buying_quote", "buying_quote"), ("tradings_selling_quote", "selling_quote"), ("tradings_legalcloseprice", "last_price"),
             ("tradings_marketprice", "avar_price"), ("tradings_marketprice2", "avar_price"), ("tradings_min_price", "min_price"),
             ("tradings_max_price", "max_price"), ("tradings_open_price", "open_price"), ("tradings_agreement_number", "agreement_number"))}
        r.update({"wl." + k: v for k, v in {
            "id": w["id"], "emission_id": e["id"], "place_id": gid, "date": ts(q.get("date")), "prev_date": ts((prev or {}).get("date")),
            "delta_yield_eff": m["yield"] - pm["yield"] if m.get("yield") is not None and pm.get("yield") is not None else None,
            "delta_indicative_price": m["ind"] - pm["ind"] if m.get("ind") and pm.get("ind") else None,
            "emission_status_id": e.get("status_id"), "emission_kind_id": e.get("kind_id"), "emission_emitent_country_id": em.get("country_id"),
            "emission_emitent_id": em.get("id"), "emitent_id": em.get("id"), "emission_integral_multiple": e.get("integral_multiple"),
            "emission_nearest_cupon_rate": nxt["rate"] / 100 if nxt else None, "emission_nearest_cupon_sum": nxt.get("coupon"),
            "emission_nearest_cupon_date": ts(nxt.get("date")), "emission_nearest_offert": base["offert_date"], "emission_nominal_price": b.nom,
            "emission_outstanding_nominal_price": base["outstanding_nominal_price"], "emission_maturity_date": base["maturity_date"],
            "emission_currency_name": cur.get("name"), "emission_isin_code": e.get("isin_code", ""), "emission_state_reg_number": e.get("state_reg_number", ""),
            "tradings_prev_id": (prev or {}).get("id"), "tradings_duration": m.get("dur_main"), "tradings_indicative_price": m.get("ind"),
            "tradings_indicative_yield": m.get("yield"), "tradings_modified_duration": mat.get("mod"), "tradings_nkd": m.get("aci"),
            "tradings_indicative_price_type": m.get("ind_type", ""), "tradings_indicative_yield_type": m.get("yield_type", ""),
            "tradings_overturn": svc.ts_row(q, lang)["overturn"] if q else None, "tradings_convexity": mat.get("conv"),
            "emission_emitent_branch": base["emitent_branch_name"], "ytm_bid": m.get("ytm_bid"), "ytm_offer": m.get("ytm_ask"),
            "yto_bid": m.get("yto_bid"), "yto_offer": m.get("yto_ask")}.items()})
        r.update({"user": c.user["id"], "group_name": w.get("group_name", ""), "cb_link": svc.link("emissions/issue/%d" % e["id"], lang),
                  "quantity": w.get("quantity"), "user_price": w.get("user_price"), "buy_date": ts(w.get("buy_date")), "currency_id": str(e.get("currency_id")),
                  "indicative_price_currency": price_cur, "indicative_price_usd": price_cur * cur["usd_rate"] if price_cur and cur.get("usd_rate") else None})
        for key, row in (("emission_emitent_name", em), ("number_of_emission", e), ("emission_emitent_country_name", svc.countries.get(em.get("country_id"))),
                         ("emission_kind_name", svc.kinds.get(e.get("kind_id"))), ("emission_status_name", svc.statuses.get(e.get("status_id"))),
                         ("place_name", svc.trading_grounds.get(gid))):
            field = "number_of_emission" if key == "number_of_emission" else "name"
            r.update({"wl." + key: L(row, field, lang), "wl.%s_eng" % key: L(row, field, "eng"), "wl.%s_rus" % key: L(row, field, "rus")})
        for kind, ratings in (("emitent", em.get("ratings") or {}), ("emission", e.get("ratings") or {})):
            r.update({"wl.rating_%s_national_%s" % (kind, a): ratings.get(a, "") for a in ("1202", "56707", "59095", "132465")})
            r.update({"wl.%s_maxratings_msf_%s_currency" % (kind, x): ratings.get("1202", "") for x in ("foreign", "local")})
        out.append(r)
    order = {192: 0, 3: 1, 128: 2}
    return sorted(out, key=lambda r: (order.get(r["wl.emission_status_id"], 9), r["group_name"], r["wl.id"]))


route("mpquotations", "mpquotes_for_watchlist")(lambda c: mp_rows(c, [w["emission_id"] for w in c.wl("emissions")], True))


@route("watchlist", "stocks_items")
def r_wl_stocks(c):
    svc, lang, out = c.svc, c.lang, []
    for w in c.wl("stocks"):
        s = svc.stocks.get(w["stock_id"])
        if not s:
            continue
        gid, em, cur = w.get("trading_ground_id"), svc.emitents.get(s["emitent_id"], {}), svc.currencies.get(s.get("currency_id"), {})
        rows = svc.stock_rows(s, gid, lang, None, svc.as_of)
        t, closes = (rows[-1] if rows else {}), [r["last_price"] for r in rows if r.get("last_price") is not None]
        avg = lambda n: sum(closes[-n:]) / len(closes[-n:]) if closes else None
        past = [v for v in svc.d.get("stock_dividends", []) if v["stock_id"] == s["id"] and pdate(v.get("date_of_close_list"))
                and pdate(v["date_of_close_list"]) <= svc.as_of]
        last_div = max(past, key=lambda v: v["date_of_close_list"]) if past else {}
        year_divs = sum(v["summ"] for v in past if pdate(v["date_of_close_list"]) > svc.as_of - dt.timedelta(days=365))
        price, cap, usd = t.get("last_price"), t.get("capitalization"), cur.get("usd_rate")
        ccy = {k: s.get("currency_id") for k in ("nominal_price_currency_id", "currency_id", "stocks_calc_data_eps_currency_id", "capitalization_currency_id")}
        ccy.update({k.replace("_id", "_name"): cur.get("name") for k in ccy})
        r = dict(ccy, **pick(t, "date avar_price open_price min_price max_price last_price overturn agreement_number capitalization"))
        r.update({"id": w["id"], "user": c.user["id"], "stocks_full_id": s["id"], "stock_name": L(s, "stock_name", lang), "trading_ground_id": gid,
                  "trading_ground_name": svc.name("trading_grounds", gid, lang), "group_name": w.get("group_name", ""), "quantity": w.get("quantity"),
                  "emitents_country_id": em.get("country_id"), "emitents_id": em.get("id"), "emitents_name": L(em, "name", lang),
                  "emitents_branch_id": em.get("branch_id"), "emitents_rating": "; ".join((em.get("ratings") or {}).values()),
                  "emitent_rating": (em.get("ratings") or {}).get("1202", ""), "stocks_kinds_id": s.get("kind_id"), "isin": s.get("isin", ""),
                  "state_reg_number": s.get("state_reg_number", ""), "ticker": next((g["ticker"] for g in s.get("grounds", []) if g["trading_ground_id"] == gid), ""),
                  "nominal_price": s.get("nominal_price"), "dividend_summ": last_div.get("summ"), "dividend_date_of_close_list": ts(last_div.get("date_of_close_list")),
                  "dividend_date_of_ex_dividend": ts(last_div.get("date_of_ex_dividend")),
                  "trading_ground_quoteslist_id": svc.trading_grounds.get(gid, {}).get("quotelist_id"),
                  "trading_ground_quoteslist_name": svc.name("trading_grounds", gid, lang, "quotelist_name"), "bid": t.get("buying_quote"),
                  "ask": t.get("selling_quote"), "legal_close_price": price, "tradings_stocks_change_1_day": t.get("change_1_day"),
                  "tradings_stocks_change_30_day": t.get("change_30_day"), "tradings_stocks_change_365_day": t.get("change_365_day"),
                  "avg_price_20_day": avg(20), "avg_price_50_day": avg(50), "avg_price_200_day": avg(200), "index_types": "",
                  "begin_circulation_date": ts(s.get("begin_circulation_date")), "stocks_liquidity": t.get("overturn"),
                  "stocks_calc_data_pe_ratio": price / s["eps"] if price and s.get("eps") else None, "stocks_calc_data_eps": s.get("eps"),
                  "capitalization_usd": cap * usd if cap and usd else None, "stocks_dividends_yield_four_quarters": year_divs / price if price else None,
                  "indicative_price": price, "indicative_price_usd": price * usd if price and usd else None,
                  "cb_link": svc.link("stocks/%d" % s["id"], lang)})
        out.append(r)
    return out


@route("watchlist", "indexes_items")
def r_wl_indexes(c):
    svc, lang, out = c.svc, c.lang, []
    for w in c.wl("indexes"):
        ix = svc.indexes.get(w["index_id"])
        if not ix:
            continue
        grp = svc.index_groups.get(ix.get("group_id"), {})
        vals = sorted((v for v in svc.d.get("index_values", []) if v["index_id"] == ix["id"] and pdate(v["date"]) <= svc.as_of), key=lambda v: v["date"])
        last, prev = (vals[-1] if vals else {}), (vals[-2] if len(vals) > 1 else {})
        r = pick(ix, "subregion_id country_id measure_id periodicity_id provider_id")
        r.update({"id": w["id"], "user": c.user["id"], "index_id": ix["id"], "name": L(ix, "name", lang), "group_name": w.get("group_name", ""),
                  "quantity": w.get("quantity"), "category_id": grp.get("category_id"), "index_category_name": L(grp, "category_name", lang),
                  "group2_id": grp.get("id"), "index_group2_name": L(grp, "name", lang), "group_id": grp.get("id"), "index_group_name": L(grp, "name", lang),
                  "actual_date": ts(last.get("date")), "actual_date_time": ts_time(last.get("date"), last.get("time", "00:00")),
                  "prev_date": ts(prev.get("date")), "actual_value": last.get("value"), "prev_value": prev.get("value"),
                  "measure_name": svc.name("index_measures", ix.get("measure_id"), lang), "periodicity_name": L(ix, "periodicity_name", lang),
                  "provider_name": L(ix, "provider_name", lang), "ind_precision": ix.get("precision"), "cb_link": svc.link("indexes/%d" % ix["id"], lang)})
        out.append(r)
    return out


# financial reports

@route("fin_reports", "nomenclature")
def r_nomenclature(c):
    ids, rows = [i for i in id_list(c.s(0)) if i], c.svc.d.get("nomenclature", [])
    # numbered from the last row up: the add-in sorts the rows by `order` descending
    return [dict(pick(n, "id report_id"), order=n.get("order", len(rows) - i), pid=n.get("pid", 0), code=n.get("code", ""), name=L(n, "name", c.lang))
            for i, n in enumerate(rows) if not ids or n["report_id"] in ids]


def fin_report(c, method):
    """One row per reporting date: {date, <code>: value}; codes with `sum` / `ratio` in the nomenclature are computed."""
    rid, eid, d1, d2 = c.svc.d.get("fin_report_methods", {}).get(method), c.int(0), c.date(1), c.date(2)
    noms, out = [n for n in c.svc.d.get("nomenclature", []) if n["report_id"] == rid], []
    for r in sorted(c.svc.d.get("fin_reports", []), key=lambda r: r["date"]):
        if r["emitent_id"] == eid and r["report_id"] == rid and d1 <= pdate(r["date"]) <= d2:
            vals = dict(r.get("values", {}))
            for n in noms:
                if n.get("sum") and n["code"] not in vals:
                    vals[n["code"]] = sum(float(vals[k]) for k in n["sum"] if isinstance(vals.get(k), (int, float)))
                a, b = (n.get("ratio") or [None, None])
                if a and isinstance(vals.get(a), (int, float)) and vals.get(b):
                    vals.setdefault(n["code"], round(vals[a] / vals[b], 4))
            out.append(dict({k: v for k, v in vals.items()}, date=ts(r["date"])))
    return out


for _m in ("rsbu_balance", "rsbu_profit_and_loss", "msfo_real_sector", "msfo_fin_sector", "report_cash_flow"):
    route("fin_reports", _m)(lambda c, _m=_m: fin_report(c, _m))


# support

@route("support", "get_monthly_datapoints")
def r_datapoints(c):
    """Per month: rows served to this user (counted by the server) plus the data file's baseline."""
    months = {k: int(v) for k, v in (c.user.get("datapoints_baseline") or {}).items()}
    with c.svc.lock:
        for (login, month), n in c.svc.served.items():
            if login == c.user["login"].lower():
                months[month] = months.get(month, 0) + n
    return [{"date": ts(month + "-01"), "datapoints": str(n)} for month, n in sorted(months.items())]


@route("support", "clientRtLog")
def r_client_log(c):
    t1, t2 = c.int(0), c.int(1)
    m = re.search(r'boundary="?([^";]+)"?', c.ctype or "")
    parts = c.body.split(b"--" + m[1].encode()) if m else []
    part = next((p for p in parts if b'name="logFile"' in p.partition(b"\r\n\r\n")[0]), None)
    if not part:
        raise ApiError(E_PARAM, "multipart/form-data with a logFile part expected")
    head, _, content = part.partition(b"\r\n\r\n")
    size = len(content[:-2] if content.endswith(b"\r\n") else content)
    fn = re.search(rb'filename="([^"]*)"', head)
    with c.svc.lock:
        c.svc.uploads.append({"login": c.user["login"], "size": size, "from": t1, "to": t2})
    return [{"received_bytes": size, "file_name": fn[1].decode("utf-8", "replace") if fn else "", "date_start_time": t1, "date_end_time": t2}]


# ---- data host files: version file, installer archives, template workbooks ------------------

def build_xlsx(rows, sheet):
    """A minimal workbook: one sheet, inline strings, numbers as numbers."""
    col = lambda i: (col(i // 26 - 1) if i >= 26 else "") + chr(65 + i % 26)
    cells = "".join('<row r="%d">%s</row>' % (r, "".join(
        ('<c r="%s%d"><v>%s</v></c>' % (col(i), r, v.strip()) if re.fullmatch(r"-?\d+(\.\d+)?", v.strip())
         else '<c r="%s%d" t="inlineStr"><is><t>%s</t></is></c>' % (col(i), r, html.escape(v))) for i, v in enumerate(row) if v != ""))
        for r, row in enumerate(rows, 1))
    head = '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>'
    rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships"
    pkg = "http://schemas.openxmlformats.org/package/2006/relationships"
    ct = "application/vnd.openxmlformats-officedocument.spreadsheetml."
    parts = {
        "[Content_Types].xml": head + '<Types xmlns="http://schemas.openxmlformats.org/package/2006/content-types"><Default Extension="rels" '
        'ContentType="application/vnd.openxmlformats-package.relationships+xml"/><Default Extension="xml" ContentType="application/xml"/>'
        '<Override PartName="/xl/workbook.xml" ContentType="%ssheet.main+xml"/><Override PartName="/xl/worksheets/sheet1.xml" '
        'ContentType="%sworksheet+xml"/></Types>' % (ct, ct),
        "_rels/.rels": head + '<Relationships xmlns="%s"><Relationship Id="rId1" Type="%s/officeDocument" Target="xl/workbook.xml"/></Relationships>' % (pkg, rel),
        "xl/workbook.xml": head + '<workbook xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main" xmlns:r="%s"><sheets>'
        '<sheet name="%s" sheetId="1" r:id="rId1"/></sheets></workbook>' % (rel, html.escape(sheet[:31])),
        "xl/_rels/workbook.xml.rels": head + '<Relationships xmlns="%s"><Relationship Id="rId1" Type="%s/worksheet" '
        'Target="worksheets/sheet1.xml"/></Relationships>' % (pkg, rel),
        "xl/worksheets/sheet1.xml": head + '<worksheet xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main"><sheetData>%s'
        '</sheetData></worksheet>' % cells}
    return zip_bytes(parts)


def zip_bytes(entries):
    buf = io.BytesIO()
    with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
        for name, text in entries.items():
            z.writestr(name, text)
    return buf.getvalue()


def data_file(svc, path):
    """(status, content type, bytes) for a path of the data host."""
    d, name = svc.d, path.rsplit("/", 1)[-1]
    version = (d.get("version") or {}).get("version", "")
    if path == "/files/addin/addin_current_version.json":
        return 200, "application/json; charset=utf-8", json.dumps(d.get("version") or {}).encode()
    for inst in d.get("installers", []) if path.startswith("/files/addin/installer/") else []:
        if inst["file"].replace("{version}", version) == name:
            return 200, "application/zip", zip_bytes({x["name"]: x.get("text", "").replace("{version}", version) for x in inst.get("entries", [])})
    m = re.fullmatch(r"/files/addin/special/([^/]+)\.xlsx", path)
    t = next((t for t in d.get("templates", []) if any(fnmatch.fnmatchcase(m[1], p) for p in t.get("codes", []))), None) if m else None
    if t:
        lang = "eng" if m[1].endswith("_eng") else "rus"
        quotes = [svc.latest_quote(i) for i in svc.emissions]
        subst = {"{code}": m[1], "{title}": L(t, "title", lang) or m[1], "{as_of}": svc.as_of.isoformat(),
                 "{indexes}": "\n".join("%s;%s" % (svc.name("indexes", v["index_id"], lang), v["value"])
                                        for v in d.get("index_values", []) if pdate(v["date"]) == svc.as_of),
                 "{bonds}": "\n".join("%s;%s" % (svc.name("emissions", q["emission_id"], lang, "document"), rnd(svc.metrics(q)["ind"], 4)) for q in quotes if q)}
        text = L(t, "csv", lang) or ""
        for k, v in subst.items():
            text = text.replace(k, v)
        return 200, ct_xlsx, build_xlsx([line.split(";") for line in text.splitlines()], m[1])
    return 404, "text/plain; charset=utf-8", b"not found\n"


ct_xlsx = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"


# ---- HTTP ----------------------------------------------------------------------------------

class Handler(BaseHTTPRequestHandler):
    protocol_version, server_version, sys_version = "HTTP/1.1", "stand-in", ""

    def log_message(self, *args):
        pass

    def do_GET(self):
        self.handle_any("GET")

    def do_POST(self):
        self.handle_any("POST")

    def handle_any(self, verb):
        t0, svc, self.extra = time.time(), self.server.svc, []
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length) if length > 0 else b""
        raw = re.sub(r"^https?://[^/]*", "", self.path)
        path, _, qs = raw.partition("?")
        host = (self.headers.get("Host") or "").split(":")[0].strip().lower()
        query = {unquote(k): unquote(v) for k, _, v in (p.partition("=") for p in qs.split("&") if p)}
        err = None
        try:
            if path.startswith("/ea/"):
                status, payload, err = self.rest(svc, verb, host, path.split("#")[0], query, body)
                ctype = "application/json; charset=utf-8"
            elif path.startswith("/files/"):
                status, ctype, payload = data_file(svc, path)
            else:
                lang = host.startswith("site-en")
                title = {"/addin/": ("Надстройка для Excel", "Excel add-in"), "/profile/support/": ("Поддержка", "Support")}.get(path, ("Сервис данных", "Data service"))
                status, ctype = 200, "text/html; charset=utf-8"
                payload = ("<!DOCTYPE html><html><head><meta charset='utf-8'><title>%s</title></head><body><h1>%s</h1><p>%s</p></body></html>"
                           % (title[lang], title[lang], html.escape(path))).encode()
        except Exception as exc:  # never leave the client without an answer
            status, ctype, payload, err = 500, "text/plain; charset=utf-8", ("internal error: %r\n" % exc).encode(), -1
        self.send_response(status)
        for k, v in [("Content-Type", ctype), ("Content-Length", str(len(payload))), ("Cache-Control", "no-store")] + self.extra:
            self.send_header(k, v)
        self.end_headers()
        self.wfile.write(payload)
        shown = re.sub(r'("password"\s*:\s*)"(?:[^"\\]|\\.)*"', r'\1"***"', body[:2000].decode("utf-8", "replace"))
        self.server.log({"t": round(t0, 3), "ms": round((time.time() - t0) * 1000, 1), "host": host, "verb": verb, "path": path, "query": query,
                         "cookie": bool(self.headers.get("Cookie")), "agent": self.headers.get("X-CB-User-Agent"),
                         "basic": bool(self.headers.get("Authorization")), "body": shown, "status": status, "err_no": err, "bytes": len(payload)})

    def basic_ok(self, svc):
        h = self.headers.get("Authorization") or ""
        try:
            login, _, pwd = base64.b64decode(h[6:].strip()).decode("latin-1").partition(":") if h.lower().startswith("basic ") else ("", "", "")
        except ValueError:
            return False
        u = svc.users.get(login.lower())
        return bool(login) and (any(b.get("login") == login and b.get("password") == pwd for b in svc.d.get("basic_auth", []))
                                or bool(u and u.get("developer") and u.get("password") == pwd))

    def rest(self, svc, verb, host, path, query, body):
        t0 = time.time()
        parts = [unquote(p) for p in path.split("/")]
        parent, method = (parts + ["", "", "", ""])[2:4]
        lang = "eng" if (query.get("lang") or "").lower() in ("eng", "en") else "rus"
        auth_hash = query.get("authHash", "")
        cookies = dict(kv.strip().partition("=")[::2] for kv in (self.headers.get("Cookie") or "").split(";") if kv.strip())
        sid = cookies.get(svc.cookie())
        env = Envelope(svc, lang, "%s/%s" % (parent, method))
        if host == DEV_HOST and not self.basic_ok(svc):
            self.extra.append(("WWW-Authenticate", 'Basic realm="dev-rest"'))
            return 401, env.dump(t0, error=E_BASIC), E_BASIC
        if len(parts) < 6 or parts[4:6] != ["global", "json"]:
            return 200, env.dump(t0, error=E_PARAM, detail="path must be /ea/{parent}/{method}/global/json[/...]"), E_PARAM
        if parent == "pinger":
            return self.pinger(svc, env, t0, method, verb, query, body, sid, auth_hash)
        if (parent, method) not in ROUTES:
            return 404, env.dump(t0, error=E_NO_METHOD, detail="%s/%s" % (parent, method)), E_NO_METHOD
        fn, kind = ROUTES[(parent, method)]
        user, state = svc.session_user(sid, auth_hash)
        if not user:
            if state == "expired":
                self.extra.append(("Set-Cookie", "%s=deleted; Path=/; Expires=Thu, 01 Jan 1970 00:00:00 GMT" % svc.cookie()))
            return 200, env.dump(t0, error=E_SESSION, kind=kind), E_SESSION
        env.user = user
        ctx = Ctx(svc, lang, parts[6:], body, self.headers.get("Content-Type"), user)
        try:
            items = fn(ctx)
        except ApiError as ex:
            return 200, env.dump(t0, error=ex.number, detail=ex.detail, kind=kind), ex.number
        svc.count_rows(user, len(items))
        return 200, env.dump(t0, items=items, kind=kind, total=ctx.total, limit=ctx.limit, offset=ctx.offset), 0

    def pinger(self, svc, env, t0, method, verb, query, body, sid, auth_hash):
        """Sign-in state machine on pinger/ping (rest-wire.md 3)."""
        if method == "ea_templates_ping":
            env.user = svc.session_user(sid, auth_hash)[0]
            return 200, env.dump(t0, items=[{"templates": len(svc.d.get("templates", []))}]), 0
        if method != "ping":
            return 404, env.dump(t0, error=E_NO_METHOD), E_NO_METHOD
        if query.get("logout") == "1":
            with svc.lock:
                svc.sessions.pop(sid or "", None)
            self.extra.append(("Set-Cookie", "%s=deleted; Path=/; Expires=Thu, 01 Jan 1970 00:00:00 GMT" % svc.cookie()))
            return 200, env.dump(t0, auth={"requested_logout": True}), 0
        if verb != "POST" or not body:
            env.user = svc.session_user(sid, auth_hash)[0]
            return 200, env.dump(t0), 0
        try:
            creds = json.loads(body.decode("utf-8-sig"))
            login, pwd = str(creds.get("login") or "").strip(), str(creds.get("password") or "").strip()
        except (ValueError, AttributeError, UnicodeDecodeError):
            return 200, env.dump(t0, error=E_PARAM, detail='body must be {"login":..,"password":..}'), E_PARAM
        user, key = svc.users.get(login.lower()), (login.lower(), auth_hash)
        two = {"requested_login": login, "two_factor_auth_device_id": zlib.crc32(("%s|%s" % key).encode()) & 0x7FFFFFFF if auth_hash else 0}
        if not user or user.get("password") != pwd:
            return 200, env.dump(t0, error=E_CREDENTIALS, auth={"requested_login": login}), E_CREDENTIALS
        if not user.get("paid"):
            return 200, env.dump(t0, error=E_FREE, auth={"requested_login": login}), E_FREE
        tf, code = user.get("two_factor"), query.get("authCode")
        if tf and not auth_hash:
            return 200, env.dump(t0, error=E_EMPTY_HASH, auth=dict(two, two_factor_auth_status="empty_hash", two_factor_auth_status_code=4)), E_EMPTY_HASH
        with svc.lock:
            trusted, issued = key in svc.trusted, svc.pending.get(key)
        if tf and not trusted and not code:
            with svc.lock:
                svc.pending[key] = time.time()
            self.server.log({"t": round(time.time(), 3), "note": "two-factor code for %s sent (it is the data file's)" % login})
            return 200, env.dump(t0, auth=dict(two, two_factor_auth_status="code_sent", two_factor_auth_status_code=1)), 0
        if tf and not trusted:
            fresh = issued and time.time() - issued <= float(svc.meta.get("code_ttl_s", 600))
            if not fresh or code.strip() != str(tf.get("code")):
                st = "bad_code" if fresh else "code_expired"
                return 200, env.dump(t0, error=E_BAD_CODE, auth=dict(two, two_factor_auth_status=st, two_factor_auth_status_code=3)), E_BAD_CODE
            with svc.lock:
                svc.pending.pop(key, None)
                svc.trusted.add(key)
        with svc.lock:
            svc.sessions.pop(sid or "", None)
        self.extra.append(("Set-Cookie", "%s=%s; Path=/; HttpOnly" % (svc.cookie(), svc.new_session(user, auth_hash))))
        env.user = user
        return 200, env.dump(t0, auth=dict(two, auth_by="code" if tf and code else "password", two_factor_auth_status="ok" if tf else "",
                                           two_factor_auth_status_code=0)), 0


class Envelope:
    """The reply of src/REST/Helpers: ints where the client has ints, never [] in place of an object."""

    def __init__(self, svc, lang, method):
        self.svc, self.lang, self.method, self.user = svc, lang, method, None

    def dump(self, t0, items=None, kind="list", total=None, limit=None, offset=0, error=0, detail="", auth=None):
        u = self.user or {}
        a = {"login": u.get("login", ""), "title": L(u, "title", self.lang) or "", "id": int(u.get("id") or 0), "contact_id": int(u.get("contact_id") or 0),
             "requested_login": "", "requested_logout": False, "auth_by": "session" if u else "", "two_factor_auth_status": "",
             "two_factor_auth_status_code": 0, "two_factor_auth_device_id": 0}
        a.update(auth or {})
        rows = [{k: rnd(v) for k, v in r.items() if v is not None} if kind == "obj" else {k: flat(v) for k, v in r.items()} for r in items or []]
        limit, offset = int(limit or self.svc.limit), int(offset or 0)
        msg = ""
        if error:
            msg = MESSAGES.get(error, ("Ошибка", "Error"))[self.lang == "eng"] + (": " + detail if detail else "")
        env = {"stateless": 0, "jobber": "stand-in", "api_version": str(self.svc.meta.get("api_version", "1.39")),
               "api_revision": str(self.svc.meta.get("api_revision", "1")),
               "cms_full_gen_time": {"number": max(0.001, round(time.time() - t0, 3)), "html_comment": ""},
               "request": {"widget": "", "method": self.method, "format": "json", "lang": self.lang, "locale": "en_US" if self.lang == "eng" else "ru_RU",
                           "paging": 0, "iprofiles": ["global"], "quantity": {"limit": limit, "offset": offset}},
               "error": {"err_no": int(error), "err_str": msg, "events_access_checked": {}}, "auth": a,
               "response": {"count": len(rows), "total": int(len(rows) if total is None else total), "limit": limit, "offset": offset,
                            "page": offset // max(1, limit) + 1, "items": rows}}
        return json.dumps(env, ensure_ascii=True, separators=(",", ":")).encode("ascii")


def flat(v):
    """Response rows are Dictionary<string,string> on the client: nested values go as JSON text, and a
    number Python would print with an exponent as fixed-point text."""
    if isinstance(v, (dict, list)):
        return json.dumps(strip_empty_lists(v), ensure_ascii=False)
    v = rnd(v)
    if isinstance(v, float) and v and (abs(v) < 1e-4 or abs(v) >= 1e15):
        return ("%.10f" % v).rstrip("0").rstrip(".")
    return v


class Server(ThreadingHTTPServer):
    daemon_threads = allow_reuse_address = True

    def __init__(self, addr, svc, log_path, ssl_ctx):
        super().__init__(addr, Handler)
        self.svc, self.log_lock, self.ssl_ctx = svc, threading.Lock(), ssl_ctx
        self.log_file = open(log_path, "a", encoding="utf-8") if log_path else None

    def get_request(self):
        sock, addr = self.socket.accept()
        if self.ssl_ctx:  # the handshake runs in the request's thread (finish_request)
            sock.settimeout(120)
            sock = self.ssl_ctx.wrap_socket(sock, server_side=True, do_handshake_on_connect=False)
        return sock, addr

    def finish_request(self, request, client_address):
        try:
            if self.ssl_ctx:
                request.do_handshake()
        except (ssl.SSLError, OSError) as ex:
            return self.log({"t": round(time.time(), 3), "tls_error": str(ex)})
        super().finish_request(request, client_address)

    def handle_error(self, request, client_address):
        self.log({"t": round(time.time(), 3), "connection_error": repr(sys.exc_info()[1])})

    def log(self, rec):
        if self.log_file:
            with self.log_lock:
                self.log_file.write(json.dumps(rec, ensure_ascii=False) + "\n")
                self.log_file.flush()


def main(argv=None):
    ap = argparse.ArgumentParser(description="Stand-in for the market-data service's REST server.")
    ap.add_argument("data", nargs="*", default=[os.path.join(os.path.dirname(os.path.abspath(__file__)), "data.json")],
                    help="data files; later ones add rows to earlier ones")
    ap.add_argument("--host", default="127.0.0.1")
    ap.add_argument("--port", type=int, default=443)
    ap.add_argument("--cert", help="PEM certificate chain (server first); without it plain HTTP")
    ap.add_argument("--key", help="PEM private key")
    ap.add_argument("--log", help="append one JSON line per request to this file")
    ap.add_argument("--idle-timeout", type=float, help="seconds of inactivity that end a session (default: meta.idle_timeout_s)")
    args = ap.parse_args(argv)
    svc = Service(load_data(args.data), args.idle_timeout)
    ctx = None
    if args.cert:
        ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
        ctx.minimum_version = ssl.TLSVersion.TLSv1_2
        ctx.load_cert_chain(args.cert, args.key)
    srv = Server((args.host, args.port), svc, args.log, ctx)
    print("stand-in serving %s://%s:%d data=%s users=%d (paid %d)" % ("https" if ctx else "http", args.host, args.port, ",".join(args.data),
                                                                       len(svc.users), sum(1 for u in svc.users.values() if u.get("paid"))), flush=True)
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        srv.server_close()


if __name__ == "__main__":
    main()
