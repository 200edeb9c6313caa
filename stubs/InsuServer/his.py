"""Plain stand-in for the HIS service: one handler per code the plug-in (001) and the report
program (002) send; patients, diagnoses and fees come from seed.json, the rest from what was sent."""
import datetime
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


# ---------------------------------------------------------------------------------------------
# Patients, diagnoses, fees (seed.json "his"), and what the plug-in returns to the HIS

def now():
    return datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S")


def patient(req, adm_id=None):
    adm = str(adm_id if adm_id is not None else req.p.get("admID", ""))
    for pat in req.seed["his"]["patients"]:
        if str(pat["admID"]) == adm:
            return pat
    raise Fail("HIS中无就诊记录[admID=%s]" % adm)


def years(birth):
    b, t = datetime.date.fromisoformat(birth[:10]), datetime.date.today()
    return t.year - b.year - ((t.month, t.day) < (b.month, b.day))


def current_mdtrt(req, adm):
    r = req.st.one("SELECT mdtrt_id FROM his_register WHERE admID=? AND valid=1 ORDER BY ID DESC", (str(adm),))
    return r["mdtrt_id"] if r else ""


@code("05110042")
def patient_base(req):
    pat = patient(req)
    keys = ("admID", "patName", "patBirthdate", "patSex", "naty", "credNo", "credCode", "admType", "deptCode", "deptName")
    return dict({k: pat[k] for k in keys}, Age=years(pat["patBirthdate"]), mdtrtId=current_mdtrt(req, pat["admID"]))


@code("05110014")
def diagnoses(req):
    """诊断信息: diseinfo and mdtrtinfo at the top of the reply (the readers look there)."""
    pat = patient(req)
    info = dict(pat["mdtrtinfo"], mdtrtId=current_mdtrt(req, pat["admID"]))
    return Env(diseinfo=pat["diseinfo"], mdtrtinfo=info, result={"diseinfo": pat["diseinfo"], "mdtrtinfo": info})


@code("05110043")
def fees(req):
    """费用明细: the visit's fee rows, those of billID when one is given (outApartFlag 拆零标志, "0" unless the seed says)."""
    pat = patient(req)
    bill = str(req.p.get("billID") or "")
    rows = [dict(f, outApartFlag=f.get("outApartFlag", "0")) for f in pat["fees"] if not bill or str(f.get("billID", "")) == bill]
    return Env(data=rows, result=rows)


@code("05110044")
def analysis_input(req):
    """事前事中分析入参: the patient, the visit's diagnoses and its orders with insurance codes."""
    pat = patient(req)
    mdtrt = req.p.get("mdtrt_id") or current_mdtrt(req, pat["admID"])
    maps = {m["HisCode"]: m for m in req.st.rows("SELECT * FROM BS_MedInsuDirMap WHERE ValidFlag=1")}
    orders = [{"rx_id": f["feeID"], "rxno": f.get("rxno", ""), "hilist_code": maps.get(f["itemCode"], {}).get("InsuCode", ""),
               "hilist_name": maps.get(f["itemCode"], {}).get("InsuName", f["itemDesc"]), "hosplist_code": f["itemCode"],
               "hosplist_name": f["itemDesc"], "cnt": f["qty"], "pric": f["price"], "sumamt": f["amount"],
               "patn_id": pat["psn_no"], "mdtrt_id": mdtrt, "dr_code": f["drCode"], "prsc_dept_code": f["deptCode"]}
              for f in pat["fees"]]
    dise = [{"dise_id": str(i + 1), "dise_codg": d["diag_code"], "dise_name": d["diag_name"], "maindiag_flag": d["maindiag_flag"]}
            for i, d in enumerate(pat["diseinfo"])]
    return {"patn_id": pat["psn_no"], "patn_name": pat["patName"], "gend": pat["patSex"], "brdy": pat["patBirthdate"],
            "poolarea": pat.get("insuplc_admdvs", ""), "curr_mdtrt_id": mdtrt,
            "fsi_encounter_dtos": [{"mdtrt_id": mdtrt, "medins_id": req.seed["his"]["hospitalNO"], "adm_date": pat["mdtrtinfo"]["begntime"],
                                    "dscg_dept_codg": pat["deptCode"], "fsi_diagnose_dtos": dise, "fsi_order_dtos": orders}]}


@code("05110045")
def register_returned(req):
    """登记信息回写: the visit's insurance registration (mdtrt_id from the centre's reply)."""
    p = req.p
    his, out, inp = p.get("hisInfo") or {}, p.get("outParam") or {}, p.get("inParam") or {}
    o = out.get("output") or {}
    mdtrt = (o.get("result") or o.get("data") or {}).get("mdtrt_id") or out.get("mdtrt_id")
    if not mdtrt:
        raise Fail("登记返回中无mdtrt_id")
    info = (inp.get("input") or {}).get("mdtrtinfo") or (inp.get("input") or {}).get("data") or {}
    return {"ID": req.st.insert("his_register", {"admID": str(his.get("admID", "")), "billID": his.get("billID", ""),
                                                 "mdtrt_id": mdtrt, "psn_no": info.get("psn_no", ""),
                                                 "insutype": info.get("insutype", ""), "med_type": info.get("med_type", ""),
                                                 "valid": 1, "time": now()})}


@code("05110046")
def register_cancelled(req):
    p = req.p
    n = req.st.update("his_register", {"valid": 0}, "admID=? AND mdtrt_id=? AND valid=1",
                      (str(p.get("admID", "")), str(p.get("mdtrt_id", ""))))
    return {"count": n}


@code("05110047")
def presettlement_returned(req):
    p = req.p
    his, s = p.get("hisInfo") or {}, p.get("settleInfo") or {}
    return {"ID": req.st.insert("his_presettle", {"admID": str(his.get("admID", "")), "billID": his.get("billID", ""),
                                                  "mdtrt_id": s.get("mdtrt_id", ""), "medfee_sumamt": s.get("medfee_sumamt"),
                                                  "fund_pay_sumamt": s.get("fund_pay_sumamt"), "settleInfo": s, "time": now()})}


@code("05110018")
def settlement_returned(req):
    """结算结果回写: the HIS books the insurance shares against the bill and issues its invoice."""
    p = req.p
    his, s, fee = p.get("hisInfo") or {}, p.get("settleInfo") or {}, p.get("sumFeeObj") or {}
    pat = patient(req, his.get("admID"))
    no = "INV%s%05d" % (datetime.date.today().strftime("%Y%m%d"), req.st.next_no("InvNo"))
    row = {"InvNo": no, "PrintPaymentInvDr": str(req.st.next_no("PrintPaymentInvDr")), "HospDr": str(req.sess("hospID")),
           "admID": str(his.get("admID", "")), "billID": str(his.get("billID", "")), "recordID": str(his.get("recordID", "")),
           "PatName": pat["patName"], "setl_id": str(s.get("setl_id", "")), "mdtrt_id": str(p.get("mdtrtinfo", "")),
           "sumamt": fee.get("sumamt"), "ybAmt": fee.get("ybAmt"), "psnAcctAmt": fee.get("psnAcctAmt"),
           "psnCashAmt": fee.get("psnCashAmt"), "hospAmt": fee.get("hospAmt"), "mobilePayFlag": p.get("mobilePayFlag", "N"),
           "middleSettleFlag": p.get("middleSettleFlag", ""), "settleInfo": s, "valid": 1, "PrintDate": now()[:10], "time": now()}
    req.st.insert("his_settlement", row)
    return {k: row[k] for k in ("InvNo", "admID", "billID", "recordID", "sumamt", "ybAmt", "psnAcctAmt", "psnCashAmt",
                                "hospAmt", "mobilePayFlag")}


@code("05110048")
def settlement_cancelled(req):
    p = req.p
    n = req.st.update("his_settlement", {"valid": 0, "cancel_time": now()}, "(?='' OR admID=?) AND valid=1 AND (?='' OR setl_id=?)",
                      (str(p.get("admID", "")), str(p.get("admID", "")), str(p.get("setl_id", "")), str(p.get("setl_id", ""))))
    return {"count": n}


@code("05110049")
def users(req):
    a = str(req.p.get("alias") or "")
    return {"rows": [u for u in req.seed["his"]["users"] if a in u["Code"] or a in u["Name"]]}


@code("05110051")
def registrations(req):
    """挂号信息 (电子处方): the visits with a prescription begun in [startTime, endTime], of the doctor docCode when given."""
    p, rows = req.p, []
    for rx in req.seed["his"]["prescriptions"]:
        pat = patient(req, rx["admID"])
        info = pat["mdtrtinfo"]
        if str(p.get("startTime", "")) <= info["begntime"] <= str(p.get("endTime", "")) and p.get("docCode") in (None, "", info["atddr_no"]):
            rows.append({"id": len(rows) + 1, "admID": pat["admID"], "patName": pat["patName"], "patSex": pat["patSex"],
                         "loc": pat["deptName"], "doc": info["chfpdr_name"], "dateTime": info["begntime"], "prescNo": rx["prescNo"]})
    return {"rows": rows}


@code("05110052")
def prescription(req):
    """处方信息: the input of the e-prescription pre-check (7101) but the visit's mdtrtId: the drugs
    (rxdrugdetail), the visit (mdtrtinfo) and its diagnoses (diseinfo) as the centre names them."""
    no, = req.need("prescNo")
    rx = next((r for r in req.seed["his"]["prescriptions"] if r["prescNo"] == no), None)
    if rx is None:
        raise Fail("HIS中无处方[%s]" % no)
    pat = patient(req, rx["admID"])
    info = pat["mdtrtinfo"]
    main = next(d for d in pat["diseinfo"] if d["maindiag_flag"] == "1")
    mdtrt = {"medType": "11", "iptOtpNo": str(pat["admID"]), "otpIptFlag": "1", "patnName": pat["patName"],
             "psnCertType": pat["credCode"], "certno": pat["credNo"], "patnAge": years(pat["patBirthdate"]), "gend": pat["patSex"],
             "prscDeptName": pat["deptName"], "prscDeptCode": pat["deptCode"], "drCode": info["atddr_no"],
             "prscDrName": info["chfpdr_name"], "mdtrtTime": info["begntime"], "maindiagCode": main["diag_code"],
             "maindiagName": main["diag_name"], "fstdiagFlag": "1"}
    dise = [{"diagType": d["diag_type"], "maindiagFlag": d["maindiag_flag"], "diagSrtNo": d["diag_srt_no"], "diagCode": d["diag_code"],
             "diagName": d["diag_name"], "diagDept": d["diag_dept"], "diagDrNo": d["dise_dor_no"], "diagDrName": d["dise_dor_name"],
             "diagTime": d["diag_time"]} for d in pat["diseinfo"]]
    return {"rxTypeCode": "1", "prscTime": info["begntime"], "valiDays": 3, "rxdrugdetail": rx["drugs"], "mdtrtinfo": mdtrt, "diseinfo": dise}


@code("05110050")
def his_catalogue(req):
    """HIS目录 (分页): by type and alias, each row with the mapping screen's columns in order; with
    compareArr (the platform's maps of one page, TotalCount beside them), only those items, each with
    its map: the centre's code as column 12 (hilist_code, which the 1312 refresh reads by position),
    then the map's own fields."""
    p, pg = req.p, (req.body.get("pagination") or [{}])[0]
    a = str(p.get("alias") or "")
    rows = [it for it in req.seed["his"]["catalogue"] if (not p.get("type") or it["type"] == p["type"])
            and (a in it["itemCode"] or a in it["itemDesc"])]
    rows.sort(key=lambda it: it["itemCode"], reverse=str(pg.get("sortOrder")) == "desc")
    size, page = int(pg.get("pageSize") or 50), int(pg.get("currentPage") or 1)
    if p.get("compareArr") is None:
        return {"Data": [his_item(i, it) for i, it in enumerate(rows[(page - 1) * size: page * size], (page - 1) * size + 1)],
                "TotalCount": len(rows)}
    keep = {str(c.get("HisCode")): c for c in p["compareArr"] or []}
    rows = [it for it in rows if it["itemCode"] in keep]
    return {"Data": [his_item(i, it, keep[it["itemCode"]]) for i, it in enumerate(rows, (page - 1) * size + 1)],
            "TotalCount": p.get("TotalCount") or 0}


def his_item(no, it, m=None):
    m = m or {}
    row = {"tind": no, "itemCode": it["itemCode"], "itemDesc": it["itemDesc"], "InsuCode": m.get("InsuCode", ""),
           "InsuName": m.get("InsuName", ""), "flag": "已对照" if m else "", "spec": it.get("spec", ""),
           "ChargeItemLevelName": m.get("ChargeItemLevelName", ""), "itemUnitDesc": it.get("unit", ""),
           "itemPrice": it["price"], "pprovalNo": it.get("approvalNo", ""), "ManfDesc": it.get("manufacturer", "")}
    if m:
        row["hilist_code"] = m["InsuCode"]
        row.update({k: v for k, v in m.items() if k not in row})
    return row


@code("05110040")
def ecert_list(req):
    """电子结算凭证清单: the settlements returned to the HIS in the period (the dates of BeginDate and EndDate)."""
    p = req.p
    rows = req.st.rows("SELECT InvNo, PrintPaymentInvDr, HospDr, PatName, PrintDate, admID, setl_id, mdtrt_id, sumamt FROM his_settlement "
                       "WHERE valid=1 AND substr(time,1,10)>=substr(?,1,10) AND substr(time,1,10)<=substr(?,1,10) AND (?='' OR PatName=?) AND (?='' OR InvNo=?)",
                       (p.get("BeginDate", ""), p.get("EndDate") or "9999", p.get("PatName", ""), p.get("PatName", ""),
                        p.get("InvNo", ""), p.get("InvNo", "")))
    return Env(data=rows, result=rows)


@code("05110041")
def ecert_input(req):
    """4901入参: the certificate of one invoice, from the settlement booked under it."""
    inv, = req.need("InvNo")
    s = req.st.one("SELECT * FROM his_settlement WHERE InvNo=?", (str(inv),))
    if s is None:
        raise Fail("发票[%s]不存在" % inv)
    pat = patient(req, s["admID"])
    cert = {"tktextinfo": {"billInfo": {"elecSetlCertNo": s["InvNo"], "elecSetlCertCode": "", "billDate": s["PrintDate"],
                                        "sumamt": s["sumamt"]},
                           "mdtrtInfo": {"setlId": s["setl_id"], "mdtrtId": s["mdtrt_id"], "psnName": pat["patName"],
                                         "certno": pat["credNo"], "fixmedinsCode": "", "fixmedinsName": ""}}}
    data = {"elecSetlCertNo": s["InvNo"], "elecSetlCertCnt": 0, "xml": [cert],
            "upldDetlList": [{"elecSetlCertNo": s["InvNo"], "setlId": s["setl_id"]}]}
    return Env(data=data, result=data)
