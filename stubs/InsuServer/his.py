"""Plain stand-in for the HIS service: one handler per code the plug-in (001) and the report
program (002) send; patients, diagnoses and fees come from seed.json, the rest from what was sent."""
import os

from core import Env, Fail

CODES = {}


def code(*codes):
    def put(fn):
        for c in codes:
            CODES[c] = fn
        return fn
    return put


# ---------------------------------------------------------------------------------------------
# Printing (002 FastReportDll / DesignForm)

def template_reply(req, row):
    pdf = os.path.join(req.srv.tmpdir, "pdf")
    os.makedirs(pdf, exist_ok=True)
    return {"printer": row["printer"] or "", "reportTemplate": row["reportTemplate"] or "",
            "templateID": str(row["templateID"]), "printPreview": row["printPreview"],
            "printTimes": str(row["printTimes"]), "pdfPath": pdf}


@code("01040306")
def report_template(req):
    """报表模板：by templateID, else by fastReportCode/printCode + hospID; a first request makes
    the template from the seed's print settings (empty template text until the designer saves)."""
    st, p = req.st, req.p
    tid = str(p.get("templateID") or "")
    if tid:
        row = st.one("SELECT * FROM print_template WHERE templateID=?", (tid,))
        if row is None:
            raise Fail("打印模板%s不存在" % tid)
        return template_reply(req, row)
    rcode = str(p.get("fastReportCode") or p.get("printCode") or "")
    if not rcode:
        raise Fail("入参fastReportCode/printCode不能为空")
    key = (rcode, str(p.get("printCode") or ""), str(p.get("hospID") or ""))
    row = st.one("SELECT * FROM print_template WHERE fastReportCode=? AND printCode=? AND hospID=?", key)
    if row is None:
        prints = req.seed.get("print", {})
        conf = dict(prints.get("default", {}), **prints.get(rcode, {}))
        tid = str(st.next_no("templateID"))
        st.insert("print_template", {"templateID": tid, "fastReportCode": key[0], "printCode": key[1],
                                     "hospID": key[2], "printer": conf.get("printer", ""),
                                     "printPreview": conf.get("printPreview", "N"),
                                     "printTimes": str(conf.get("printTimes", "1")),
                                     "reportTemplate": conf.get("reportTemplate", "")})
        row = st.one("SELECT * FROM print_template WHERE templateID=?", (tid,))
    return template_reply(req, row)


@code("01040307")
def save_template(req):
    """保存报表模板：the designer's contentXML replaces the template text of templateID."""
    tid, xml = req.need("templateID", "contentXML")
    if not req.st.update("print_template", {"reportTemplate": xml}, "templateID=?", (str(tid),)):
        raise Fail("打印模板%s不存在" % tid)
    return {"templateID": str(tid)}


@code("01040308")
def report_data(req):
    """打印数据 (FastReportDll's dataParams): params[0] names each table and its SELECT
    (sqlStr alone gives table "Table"); the reply carries dataResult at the top."""
    tables = {k: v for k, v in req.p.items() if isinstance(v, str) and k != "sqlStr"}
    if req.p.get("sqlStr"):
        tables["Table"] = req.p["sqlStr"]
    if not tables:
        raise Fail("入参params[0]应为{表名: SELECT语句}")
    return Env(dataResult={name: req.st.tsql(sql) for name, sql in tables.items()})
