#!/usr/bin/env python3
"""Plain stand-in for the HIS service, the insurance platform, the insurance centre and the
fixed-address services (mobile pay, city stock management, code lookup, certificate PDFs, the
e-prescription centre).

One HTTP server on 127.0.0.1 (port from server.ini [server] port, or env INSU_SERVER_PORT):
  POST /his, /  the HIS service:        {code, params, session} -> {errorCode, errorMessage, result}
  POST /insu    the insurance platform: same shape
  POST /center  the insurance centre: the centre client stand-in posts each call's envelope here
                (infno header); without that header it is the centre's HTTP address (9102 file download)
  any request with an absolute URI (as the http_proxy): the fixed addresses, answered here by path.
Nothing is forwarded anywhere. What it is sent is kept in SQLite; answers are computed from that
and from seed.json.  Usage: python3 server.py [--reset]   (--reset: start from an empty database)
"""
import configparser
import json
import os
import sys
import tempfile
import traceback
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
sys.path.insert(0, HERE)
sys.dont_write_bytecode = True
from core import Store, iris_reply  # noqa: E402
import his, insu, center, fixed, prescription  # noqa: E402  (each module holds its dispatch table)


class Server:
    """What every handler gets: the store, the seed data and the settings."""
    def __init__(self, reset=False):
        ini = configparser.ConfigParser()
        ini.read(os.path.join(HERE, "server.ini"), encoding="utf-8")
        s = ini["server"] if ini.has_section("server") else {}
        self.port = int(os.environ.get("INSU_SERVER_PORT") or s.get("port") or 18080)
        self.tmpdir = s.get("tmpdir") or os.path.join(tempfile.gettempdir(), "InsuServer")
        os.makedirs(self.tmpdir, exist_ok=True)
        dbpath = s.get("db") or os.path.join(self.tmpdir, "insu.db")
        if reset and os.path.exists(dbpath):
            os.remove(dbpath)
        with open(os.path.join(HERE, s.get("seed") or "seed.json"), encoding="utf-8") as f:
            self.seed = json.load(f)
        self.store = Store(dbpath)
        load_seed(self)


def load_seed(srv):
    """Copies the seed tables into SQLite once, so sqlStr queries see them too."""
    st = srv.store
    for table, rows in srv.seed.get("tables", {}).items():
        if not st.columns(table):
            for r in rows:
                st.insert(table, r)


SERVICES = {"his": his, "insu": insu, "center": center}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    srv = None

    def log_message(self, fmt, *args):
        sys.stderr.write(fmt % args + "\n")

    def body(self):
        n = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(n) if n else b""

    def send(self, status, data, ctype="application/json; charset=utf-8"):
        if not isinstance(data, (bytes, bytearray)):
            data = json.dumps(data, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def route(self, method):
        raw = self.body()
        url = urlsplit(self.path)
        try:
            if url.scheme and (url.hostname, url.port) not in (("127.0.0.1", self.srv.port), ("localhost", self.srv.port)):
                # as the http_proxy: a fixed address (the e-prescription centre's .../fixmedins/<service>)
                serve = prescription.serve if "/fixmedins/" in url.path else fixed.serve
                status, data, ctype = serve(self.srv, method, url, raw)
                return self.send(status, data, ctype)
            first = url.path.strip("/").split("/")[0].lower() or "his"
            if first not in SERVICES:
                return self.send(404, {"errorCode": "-1", "errorMessage": "no service at " + url.path})
            if method == "GET":                         # what the service answers
                return self.send(200, {"errorCode": "0", "errorMessage": "", "result": {
                    "service": first, "codes": sorted(SERVICES[first].CODES)}})
            body = json.loads(raw.decode("utf-8-sig") or "{}")
            if first == "center":
                return self.send(*center.serve(self.srv, body, self.headers))
            return self.send(200, iris_reply(self.srv, SERVICES[first].CODES, body))
        except Exception as e:                          # a bug or unreadable input: say so
            traceback.print_exc()
            return self.send(500, {"errorCode": "-1", "errorMessage": "%s: %s" % (type(e).__name__, e)})

    def do_POST(self):
        self.route("POST")

    def do_GET(self):
        self.route("GET")


def main():
    srv = Server(reset="--reset" in sys.argv)
    Handler.srv = srv
    httpd = ThreadingHTTPServer(("127.0.0.1", srv.port), Handler)
    httpd.daemon_threads = True
    print("InsuServer on http://127.0.0.1:%d (db %s)" % (srv.port, srv.store.db.execute(
        "PRAGMA database_list").fetchone()[2]), flush=True)
    try:
        httpd.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    main()
