"""Plain stand-in for the HIS service, the insurance platform, the insurance centre and the
fixed-address services: the parts every handler shares (refusals, the SQLite store, T-SQL
rewriting, the request object and the {errorCode, errorMessage, result} envelope)."""
import json
import re
import sqlite3
import threading


class Fail(Exception):
    """A refused request: errorCode (platform/HIS) or infcode (centre) with its message."""
    def __init__(self, msg, code=-1):
        super().__init__(msg)
        self.code = code


class Env(dict):
    """A handler reply whose keys go to the top of the reply, beside errorCode/errorMessage."""


class Store:
    """SQLite tables made on first insert; a column is added when a row brings a new key."""
    def __init__(self, path):
        self.db = sqlite3.connect(path, check_same_thread=False, isolation_level=None)
        self.db.row_factory = sqlite3.Row
        self.db.create_function("substr_left", 2, lambda s, n: None if s is None else str(s)[:int(n)])
        self.db.create_function("round_to", 2, lambda s, x: None if x is None else round(float(x), int(s)))
        self.lock = threading.RLock()

    def columns(self, table):
        return {r[1].lower(): r[1] for r in self.db.execute('PRAGMA table_info("%s")' % table)}

    def insert(self, table, row):
        with self.lock:
            cols = self.columns(table)
            if not cols:
                self.db.execute('CREATE TABLE "%s" (ID INTEGER PRIMARY KEY AUTOINCREMENT)' % table)
                cols = {"id": "ID"}
            # one value per column (SQLite names ignore case; a later key wins), no ID of the caller's
            row = {k: v for k, v in {k.lower(): (k, v) for k, v in row.items()}.values() if k.lower() != "id"}
            for k, v in row.items():
                if k.lower() not in cols:
                    kind = "NUMERIC" if isinstance(v, (int, float)) and not isinstance(v, bool) else "TEXT"
                    self.db.execute('ALTER TABLE "%s" ADD COLUMN "%s" %s' % (table, k, kind))
                    cols[k.lower()] = k
            names = ",".join('"%s"' % k for k in row)
            marks = ",".join("?" for _ in row)
            cur = self.db.execute('INSERT INTO "%s" (%s) VALUES (%s)' % (table, names, marks),
                                  [plain(v) for v in row.values()])
            return cur.lastrowid

    def update(self, table, values, where, args=()):
        with self.lock:
            if not self.columns(table):
                return 0
            cols = self.columns(table)
            for k, v in values.items():
                if k.lower() not in cols:
                    self.db.execute('ALTER TABLE "%s" ADD COLUMN "%s" TEXT' % (table, k))
            sets = ",".join('"%s"=?' % k for k in values)
            cur = self.db.execute('UPDATE "%s" SET %s WHERE %s' % (table, sets, where),
                                  [plain(v) for v in values.values()] + list(args))
            return cur.rowcount

    def rows(self, sql, args=()):
        with self.lock:
            try:
                return [dict(r) for r in self.db.execute(sql, args)]
            except sqlite3.OperationalError as e:
                if "no such table" in str(e) and sql.lstrip().upper().startswith("SELECT"):
                    return []
                raise

    def one(self, sql, args=()):
        r = self.rows(sql, args)
        return r[0] if r else None

    def tsql(self, sql):
        """Runs SQL written for SQL Server as the code sends it (sqlStr)."""
        return self.rows(tsql_to_sqlite(sql))

    def next_no(self, name):
        """A running number per name, for the ids this server issues."""
        with self.lock:
            self.db.execute("CREATE TABLE IF NOT EXISTS counters (name TEXT PRIMARY KEY, n INTEGER)")
            self.db.execute("INSERT OR IGNORE INTO counters VALUES (?, 0)", (name,))
            self.db.execute("UPDATE counters SET n = n + 1 WHERE name = ?", (name,))
            return self.db.execute("SELECT n FROM counters WHERE name = ?", (name,)).fetchone()[0]


def plain(v):
    """A JSON value as SQLite keeps it: objects and arrays as JSON text."""
    return json.dumps(v, ensure_ascii=False) if isinstance(v, (dict, list)) else v


def tsql_to_sqlite(sql):
    """TOP n -> LIMIT n, left(x,n) -> substr(x,1,n), Convert(NUMERIC(p,s),x) -> round(x,s)."""
    limit = None
    m = re.search(r"\bselect\s+top\s+(\d+)\s", sql, re.I)
    if m:
        limit = m.group(1)
        sql = sql[:m.start()] + "SELECT " + sql[m.end():]
    sql = re.sub(r"\bleft\s*\(", "substr_left(", sql, flags=re.I)
    sql = re.sub(r"\bConvert\s*\(\s*NUMERIC\s*\(\s*\d+\s*,\s*(\d+)\s*\)\s*,", r"round_to(\1,", sql, flags=re.I)
    sql = sql.strip().rstrip(";")
    return sql + (" LIMIT " + limit if limit else "")


class Req:
    """One platform/HIS request: code, params[0] (p), the whole params, the session."""
    def __init__(self, srv, body):
        self.srv, self.st, self.seed = srv, srv.store, srv.seed
        self.body = body
        self.code = str(body.get("code", ""))
        self.params = body.get("params")
        p = self.params[0] if isinstance(self.params, list) and self.params else self.params
        self.p = p if isinstance(p, dict) else {}
        self.session = body.get("session")

    def sess(self, key):
        s = self.session[0] if isinstance(self.session, list) and self.session else self.session
        return s.get(key, "") if isinstance(s, dict) else ""

    def need(self, *names):
        for n in names:
            if self.p.get(n) in (None, ""):
                raise Fail("入参%s不能为空" % n)
        return [self.p[n] for n in names]


def iris_reply(srv, table, body):
    """HIS/platform envelope: {errorCode, errorMessage, result}."""
    req = Req(srv, body)
    fn = table.get(req.code)
    try:
        if fn is None:
            raise Fail("不支持的服务代码: %s" % req.code)
        out = fn(req)
    except Fail as e:
        return {"errorCode": str(e.code), "errorMessage": str(e), "result": ""}
    except sqlite3.Error as e:
        return {"errorCode": "-1", "errorMessage": "SQL执行错误：%s" % e, "result": ""}
    if isinstance(out, Env):
        return dict({"errorCode": "0", "errorMessage": ""}, **out)
    return {"errorCode": "0", "errorMessage": "", "result": out if out is not None else ""}
