"""Plain stand-in for the national insurance centre: one handler per function number (infno) the
plug-in sends through the centre client, keeping visits, fees, settlements, sign-ins, uploaded
files and catalogue maps in SQLite; insured persons, catalogue and payment rules come from seed.json.
Reply: {infcode, err_msg, output, ...}; a refusal is infcode -1 with err_msg."""
import datetime
import io
import json
import os
import re
import sqlite3
import zipfile

from core import Fail

CODES = {}


def fn(*nos):
    def put(f):
        for n in nos:
            CODES[n] = f
        return f
    return put


def now():
    return datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S")


def money(x):
    return round(float(x or 0) + 1e-9, 2)


class Call:
    """One centre call: the envelope (env), its input, and input.data (data)."""
    def __init__(self, srv, env, infno):
        self.srv, self.st, self.seed = srv, srv.store, srv.seed
        self.env, self.infno = env, infno
        self.inp = env.get("input") if isinstance(env.get("input"), dict) else {}
        d = self.inp.get("data")
        self.data = d if isinstance(d, dict) else {}

    def issue(self, area=None):
        """An id the centre hands out: admin area + date + running number (setl_id's prefix
        tells the insured area)."""
        area = str(area or self.env.get("insuplc_admdvs") or "420100")[:6]
        return "%s%s%06d" % (area, datetime.date.today().strftime("%Y%m%d"), self.st.next_no("centre_id"))


def serve(srv, body, headers):
    """The centre client stand-in posts with an infno header; a post without it is the centre's
    HTTP address, used for the 9102 file download (the file's bytes are the reply)."""
    infno = headers.get("infno")
    if not infno and str(body.get("infno")) == "9102":
        f = download(Call(srv, body, "9102"))
        if f is None:
            return 404, {"infcode": -1, "err_msg": "文件不存在"}, "application/json; charset=utf-8"
        return 200, f["content"], "application/octet-stream"
    return 200, call(srv, str(infno or body.get("infno", "")), body), "application/json; charset=utf-8"


def call(srv, infno, env):
    c = Call(srv, env, infno)
    f = CODES.get(infno)
    try:
        if f is None:
            raise Fail("交易[%s]不存在或未开通" % infno)
        out, code, msg = f(c), 0, ""
    except Fail as e:
        out, code, msg = None, -1, str(e)
    except sqlite3.Error as e:
        out, code, msg = None, -1, "中心数据错误：%s" % e
    reply = {"infcode": code, "inf_refmsgid": env.get("msgid", ""), "refmsg_time": now(),
             "respond_time": now(), "err_msg": msg, "output": out if code == 0 else None,
             "warn_msg": None, "cainfo": None, "signtype": None}
    c.st.insert("center_txn", {"msgid": str(env.get("msgid", "")), "infno": infno,
                               "psn_no": str(c.data.get("psn_no", "")), "infcode": code,
                               "input": json.dumps(env, ensure_ascii=False),
                               "output": json.dumps(reply, ensure_ascii=False), "time": now()})
    return reply


# ---------------------------------------------------------------------------------------------
# Sign-in, persons

@fn("9001")
def sign_in(c):
    s = c.inp.get("signIn") or {}
    no = c.issue("9001")
    c.st.insert("center_sign", {"sign_no": no, "opter_no": str(s.get("opter_no", c.env.get("opter", ""))),
                                "mac": s.get("mac", ""), "ip": s.get("ip", ""), "sign_time": now(),
                                "fixmedins_code": c.env.get("fixmedins_code", ""), "valid": 1})
    return {"signinoutb": {"sign_time": now(), "sign_no": no}}


def age(brdy):
    b = datetime.date.fromisoformat(brdy[:10])
    t = datetime.date.today()
    return t.year - b.year - ((t.month, t.day) < (b.month, b.day))


def balance(c, psn_no, insutype, default):
    r = c.st.one("SELECT balc FROM center_acct WHERE psn_no=? AND insutype=?", (psn_no, insutype))
    if r is None:
        c.st.insert("center_acct", {"psn_no": psn_no, "insutype": insutype, "balc": money(default)})
        return money(default)
    return money(r["balc"])


def person(c, psn_no=None, certno=None):
    for p in c.seed["persons"]:
        if (psn_no and p["psn_no"] == psn_no) or (certno and p["certno"] == certno):
            return p
    raise Fail("未查询到人员信息[%s]" % (psn_no or certno))


def base_info(p):
    keys = ("psn_no", "psn_cert_type", "certno", "psn_name", "gend", "naty", "brdy")
    return dict({k: p[k] for k in keys}, age=age(p["brdy"]))


@fn("1101")
def person_info(c):
    """人员信息获取: by certificate/person number; with none given, the card in the reader."""
    d = c.data
    cert = d.get("mdtrt_cert_no") or d.get("certno") or c.seed.get("cardReader")
    if not cert:
        raise Fail("读卡失败：读卡器中无卡")
    p = person(c, psn_no=cert, certno=cert)
    if d.get("psn_name") and d["psn_name"] != p["psn_name"]:
        raise Fail("姓名[%s]与证件信息不符" % d["psn_name"])
    insu = [dict(i, balc=balance(c, p["psn_no"], i["insutype"], i.get("balc"))) for i in p["insuinfo"]]
    return {"baseinfo": base_info(p), "insuinfo": insu, "idetinfo": p.get("idetinfo", [])}


# ---------------------------------------------------------------------------------------------
# Visits (2201 outpatient, 2401 inpatient) and their cancellations

def new_visit(c, info, kind):
    p = person(c, psn_no=info.get("psn_no"))
    insutype = str(info.get("insutype", ""))
    if insutype not in [i["insutype"] for i in p["insuinfo"]]:
        raise Fail("人员[%s]无险种[%s]的参保信息" % (p["psn_no"], insutype))
    area = info.get("insuplc_admdvs") or c.env.get("insuplc_admdvs")
    mdtrt_id = c.issue(area)
    c.st.insert("center_mdtrt", {
        "mdtrt_id": mdtrt_id, "psn_no": p["psn_no"], "psn_name": p["psn_name"], "certno": p["certno"],
        "insutype": insutype, "med_type": str(info.get("med_type", "")), "kind": kind,
        "begntime": info.get("begntime") or now(), "endtime": "", "dscg": 0, "valid": 1,
        "insuplc_admdvs": str(area or ""), "mdtrt_cert_type": info.get("mdtrt_cert_type", ""),
        "ipt_otp_no": info.get("ipt_otp_no") or info.get("ipt_no", ""),
        "dise_codg": info.get("dise_codg", ""), "dise_name": info.get("dise_name", ""),
        "fixmedins_code": c.env.get("fixmedins_code", "")})
    return mdtrt_id, p


def visit(c, mdtrt_id, kind=None):
    v = c.st.one("SELECT * FROM center_mdtrt WHERE mdtrt_id=? AND valid=1", (str(mdtrt_id or ""),))
    if v is None or (kind and v["kind"] != kind):
        raise Fail("就诊[%s]不存在有效的就诊登记信息" % mdtrt_id)
    return v


def valid_setl(c, mdtrt_id):
    return c.st.one("SELECT * FROM center_setl WHERE mdtrt_id=? AND valid=1 AND refd_flag=0", (mdtrt_id,))


@fn("2201")
def otp_register(c):
    mdtrt_id, p = new_visit(c, c.data, "otp")
    return {"data": {"mdtrt_id": mdtrt_id, "psn_no": p["psn_no"], "ipt_otp_no": c.data.get("ipt_otp_no", "")}}


@fn("2401")
def ipt_register(c):
    info = c.inp.get("mdtrtinfo") or {}
    mdtrt_id, p = new_visit(c, info, "ipt")
    c.st.insert("center_dise", {"mdtrt_id": mdtrt_id, "diseinfo": c.inp.get("diseinfo") or []})
    return {"result": {"mdtrt_id": mdtrt_id, "psn_no": p["psn_no"], "ipt_otp_no": info.get("ipt_no", "")}}


@fn("2203")
def visit_info(c):
    """就诊信息上传: the visit takes the sent medical type and diagnosis."""
    info = c.inp.get("mdtrtinfo") or {}
    v = visit(c, info.get("mdtrt_id"))
    keep = {k: info[k] for k in ("med_type", "dise_codg", "dise_name", "begntime") if info.get(k)}
    if keep:
        c.st.update("center_mdtrt", keep, "mdtrt_id=?", (v["mdtrt_id"],))
    c.st.insert("center_dise", {"mdtrt_id": v["mdtrt_id"], "diseinfo": c.inp.get("diseinfo") or []})
    return {}


@fn("2202", "2404")
def cancel_visit(c):
    v = visit(c, c.data.get("mdtrt_id"), "otp" if c.infno == "2202" else "ipt")
    if valid_setl(c, v["mdtrt_id"]):
        raise Fail("就诊[%s]存在有效结算，不能撤销登记" % v["mdtrt_id"])
    c.st.update("center_fee", {"valid": 0}, "mdtrt_id=? AND valid=1", (v["mdtrt_id"],))
    c.st.update("center_mdtrt", {"valid": 0}, "mdtrt_id=?", (v["mdtrt_id"],))
    return {}


@fn("2402")
def discharge(c):
    info = c.inp.get("dscginfo") or {}
    v = visit(c, info.get("mdtrt_id"), "ipt")
    c.st.update("center_mdtrt", {"dscg": 1, "endtime": info.get("endtime") or now(),
                                 "dise_codg": info.get("dise_codg", v["dise_codg"]),
                                 "dise_name": info.get("dise_name", v["dise_name"])},
                "mdtrt_id=?", (v["mdtrt_id"],))
    return {}


@fn("2405")
def cancel_discharge(c):
    v = visit(c, c.data.get("mdtrt_id"), "ipt")
    if not v["dscg"]:
        raise Fail("就诊[%s]未办理出院登记" % v["mdtrt_id"])
    if valid_setl(c, v["mdtrt_id"]):
        raise Fail("就诊[%s]存在有效结算，不能撤销出院" % v["mdtrt_id"])
    c.st.update("center_mdtrt", {"dscg": 0, "endtime": ""}, "mdtrt_id=?", (v["mdtrt_id"],))
    return {}


# ---------------------------------------------------------------------------------------------
# Fee details (2204 outpatient, 2301 inpatient) priced from the catalogue

def catalogue_item(c, code):
    for it in c.seed["catalogue"]:
        if it["hilist_code"] == code:
            return it
    raise Fail("医保目录编码[%s]不存在" % code)


def price(c, row):
    it = catalogue_item(c, row.get("med_list_codg"))
    cnt, pric = float(row.get("cnt") or 0), float(row.get("pric") or 0)
    total = money(row.get("det_item_fee_sumamt") or cnt * pric)
    lmt = float(it.get("pric_uplmt_amt") or 0)
    over = money(max(0.0, pric - lmt) * cnt) if lmt else 0.0
    prop = float(it.get("selfpay_prop") or 0)
    full = total if it["chrgitm_lv"] == "03" else 0.0
    pre = money((total - full - over) * prop)
    return {"det_item_fee_sumamt": total, "cnt": cnt, "pric": pric, "pric_uplmt_amt": lmt,
            "selfpay_prop": prop, "fulamt_ownpay_amt": full, "overlmt_amt": over,
            "preselfpay_amt": pre, "inscp_scp_amt": money(total - full - over - pre),
            "chrgitm_lv": it["chrgitm_lv"], "med_chrgitm_type": it.get("med_chrgitm_type", ""),
            "bas_medn_flag": "0", "hi_nego_drug_flag": "0", "chld_medc_flag": "0",
            "list_sp_item_flag": "0", "lmt_used_flag": it.get("lmt_used_flag", "0"),
            "drt_reim_flag": "0", "memo": ""}


@fn("2204", "2301")
def upload_fees(c):
    rows = c.inp.get("feedetail") or []
    if not rows:
        raise Fail("费用明细不能为空")
    out = []
    for r in rows:
        v = visit(c, r.get("mdtrt_id"), "otp" if c.infno == "2204" else "ipt")
        sn = str(r.get("feedetl_sn", ""))
        if c.st.one("SELECT 1 FROM center_fee WHERE mdtrt_id=? AND feedetl_sn=? AND valid=1", (v["mdtrt_id"], sn)):
            raise Fail("费用明细流水号[%s]已上传" % sn)
        priced = price(c, r)
        c.st.insert("center_fee", dict(priced, mdtrt_id=v["mdtrt_id"], feedetl_sn=sn, psn_no=v["psn_no"],
                                       chrg_bchno=str(r.get("chrg_bchno", "")), med_list_codg=r.get("med_list_codg"),
                                       medins_list_codg=r.get("medins_list_codg", ""), fee_ocur_time=r.get("fee_ocur_time", ""),
                                       setl_id="", valid=1))
        out.append(dict(priced, feedetl_sn=sn))
    return {"result": out}


@fn("2205", "2302")
def cancel_fees(c):
    """费用明细撤销: chrg_bchno/feedetl_sn "0000" (or none) takes back every unsettled row."""
    v = visit(c, c.data.get("mdtrt_id"))
    key = "chrg_bchno" if c.infno == "2205" else "feedetl_sn"
    sel = str(c.data.get(key) or "0000")
    where, args = "mdtrt_id=? AND valid=1 AND setl_id=''", [v["mdtrt_id"]]
    if sel != "0000":
        where, args = where + " AND %s=?" % key, args + [sel]
    c.st.update("center_fee", {"valid": 0}, where, args)
    return {}


# ---------------------------------------------------------------------------------------------
# Settlement (2206/2207 outpatient, 2303/2304 inpatient, 2208/2305 cancel)

def policy(c, insutype, kind):
    pol = c.seed["policy"].get(insutype) or c.seed["policy"]["default"]
    return float(pol["ratio_" + kind]), float(pol["dedc_" + kind])


def settle(c, kind, final):
    d = c.data
    v = visit(c, d.get("mdtrt_id"), kind)
    if kind == "ipt" and final and not v["dscg"] and str(d.get("mid_setl_flag", "0")) == "0":
        raise Fail("就诊[%s]未办理出院登记" % v["mdtrt_id"])
    fees = c.st.rows("SELECT * FROM center_fee WHERE mdtrt_id=? AND valid=1 AND setl_id=''", (v["mdtrt_id"],))
    if not fees:
        raise Fail("就诊[%s]无可结算的费用明细" % v["mdtrt_id"])
    p = person(c, psn_no=v["psn_no"])
    insutype = str(d.get("insutype") or v["insutype"])
    insu = next((i for i in p["insuinfo"] if i["insutype"] == insutype), p["insuinfo"][0])
    s = lambda k: money(sum(float(f[k] or 0) for f in fees))
    med, full, over, pre, inscp = (s("det_item_fee_sumamt"), s("fulamt_ownpay_amt"), s("overlmt_amt"),
                                   s("preselfpay_amt"), s("inscp_scp_amt"))
    ratio, dedc = policy(c, insutype, kind)
    year = datetime.date.today().strftime("%Y")
    used = c.st.one("SELECT ifnull(sum(act_pay_dedc),0) u FROM center_setl WHERE psn_no=? AND insutype=? "
                    "AND valid=1 AND refd_flag=0 AND substr(setl_time,1,4)=?", (p["psn_no"], insutype, year))
    dedc_now = money(min(inscp, max(0.0, dedc - float(used["u"] if used else 0))))
    hifp = money((inscp - dedc_now) * ratio)
    cvl = money((inscp - dedc_now - hifp) * 0.5) if insu.get("cvlserv_flag") == "1" else 0.0
    fund = money(hifp + cvl)
    part = money(med - fund)
    balc = balance(c, p["psn_no"], insutype, insu.get("balc"))
    acct = money(min(balc, part)) if str(d.get("acct_used_flag", "0")) == "1" else 0.0
    info = dict(base_info(p), mdtrt_id=v["mdtrt_id"], insutype=insutype, psn_type=insu.get("psn_type", ""),
                cvlserv_flag=insu.get("cvlserv_flag", "0"), setl_time=now(),
                mdtrt_cert_type=d.get("mdtrt_cert_type", v["mdtrt_cert_type"]),
                med_type=str(d.get("med_type") or v["med_type"]), medfee_sumamt=med,
                fulamt_ownpay_amt=full, overlmt_selfpay=over, preselfpay_amt=pre, inscp_scp_amt=inscp,
                act_pay_dedc=dedc_now, hifp_pay=hifp, pool_prop_selfpay=money(inscp - dedc_now - hifp - cvl),
                cvlserv_pay=cvl, hifes_pay=0.0, hifmi_pay=0.0, hifob_pay=0.0, maf_pay=0.0, oth_pay=0.0,
                fund_pay_sumamt=fund, psn_part_amt=part, acct_pay=acct, psn_cash_pay=money(part - acct),
                hosp_part_amt=0.0, balc=money(balc - acct), acct_mulaid_pay=0.0, hifdm_pay=0.0,
                medins_setl_id=c.env.get("msgid", ""), clr_optins=v["insuplc_admdvs"] or "420100",
                clr_way="1", clr_type="21" if kind == "ipt" else "11")
    detail = [{"fund_pay_type": "310100" if insutype == "310" else "390100", "inscp_scp_amt": inscp,
               "crt_payb_lmt_amt": 0.0, "fund_payamt": hifp, "fund_pay_type_name": "基本医疗保险统筹基金",
               "setl_proc_info": "起付线%.2f，比例%.0f%%" % (dedc_now, ratio * 100)}]
    if cvl:
        detail.append({"fund_pay_type": "320100", "inscp_scp_amt": inscp, "crt_payb_lmt_amt": 0.0,
                       "fund_payamt": cvl, "fund_pay_type_name": "公务员医疗补助资金", "setl_proc_info": ""})
    if final:
        info["setl_id"] = c.issue(v["insuplc_admdvs"])
        c.st.insert("center_setl", dict(info, valid=1, refd_flag=0, init_setl_id="", kind=kind))
        c.st.update("center_fee", {"setl_id": info["setl_id"]}, "mdtrt_id=? AND valid=1 AND setl_id=''", (v["mdtrt_id"],))
        c.st.update("center_acct", {"balc": info["balc"]}, "psn_no=? AND insutype=?", (p["psn_no"], insutype))
    return {"setlinfo": info, "setldetail": detail}


@fn("2206")
def otp_presettle(c):
    return settle(c, "otp", False)


@fn("2207")
def otp_settle(c):
    return settle(c, "otp", True)


@fn("2303")
def ipt_presettle(c):
    return settle(c, "ipt", False)


@fn("2304")
def ipt_settle(c):
    return settle(c, "ipt", True)


@fn("2208", "2305")
def cancel_settle(c):
    """结算撤销: a refund row with the amounts negated and a new setl_id; the account is paid back
    and the fees are free to be taken back."""
    sid = str(c.data.get("setl_id", ""))
    s = c.st.one("SELECT * FROM center_setl WHERE setl_id=? AND init_setl_id=''", (sid,))
    if s is None:
        raise Fail("结算信息[%s]不存在" % sid)
    v = c.st.one("SELECT * FROM center_mdtrt WHERE mdtrt_id=?", (s["mdtrt_id"],))
    if s["refd_flag"] or not v["valid"]:
        raise Fail("结算[%s]获取到的就诊信息为无效状态，不能办理结算撤销业务" % sid)
    return refund(c, s)


AMOUNTS = ("medfee_sumamt", "fulamt_ownpay_amt", "overlmt_selfpay", "preselfpay_amt", "inscp_scp_amt",
           "act_pay_dedc", "hifp_pay", "pool_prop_selfpay", "cvlserv_pay", "hifes_pay", "hifmi_pay", "hifob_pay",
           "maf_pay", "oth_pay", "fund_pay_sumamt", "psn_part_amt", "acct_pay", "psn_cash_pay", "hosp_part_amt",
           "acct_mulaid_pay", "hifdm_pay")


def refund(c, s):
    new = {k: v for k, v in s.items() if k != "ID"}
    new.update({k: money(-float(s[k] or 0)) for k in AMOUNTS})
    balc = money(balance(c, s["psn_no"], s["insutype"], 0) + float(s["acct_pay"] or 0))
    new.update(setl_id=c.issue(s["clr_optins"]), init_setl_id=s["setl_id"], setl_time=now(),
               balc=balc, refd_flag=1, medins_setl_id=c.env.get("msgid", ""))
    c.st.insert("center_setl", new)
    c.st.update("center_setl", {"refd_flag": 1}, "setl_id=?", (s["setl_id"],))
    c.st.update("center_fee", {"setl_id": ""}, "setl_id=?", (s["setl_id"],))
    c.st.update("center_acct", {"balc": balc}, "psn_no=? AND insutype=?", (s["psn_no"], s["insutype"]))
    keys = ("setl_id", "mdtrt_id", "psn_no", "medfee_sumamt", "fund_pay_sumamt", "acct_pay", "psn_cash_pay",
            "setl_time", "balc")
    return {"setlinfo": {k: new[k] for k in keys}, "setldetail": []}


@fn("2601")
def reverse(c):
    """冲正交易: undoes the logged transaction omsgid (settlement, fees or registration)."""
    t = c.st.one("SELECT * FROM center_txn WHERE msgid=? AND infno=? AND infcode=0",
                 (str(c.data.get("omsgid", "")), str(c.data.get("oinfno", ""))))
    if t is None:
        raise Fail("原交易[%s]不存在" % c.data.get("omsgid"))
    out = json.loads(t["output"])["output"] or {}
    oinfno = str(c.data["oinfno"])
    if oinfno in ("2207", "2304"):
        s = c.st.one("SELECT * FROM center_setl WHERE setl_id=? AND refd_flag=0", (out["setlinfo"]["setl_id"],))
        if s is None:
            raise Fail("原交易已冲正或已撤销")
        refund(c, s)
    elif oinfno in ("2204", "2301"):
        mdtrt = json.loads(t["input"])["input"]["feedetail"][0]["mdtrt_id"]
        sns = [r["feedetl_sn"] for r in out.get("result", [])]
        for sn in sns:
            c.st.update("center_fee", {"valid": 0}, "mdtrt_id=? AND feedetl_sn=? AND setl_id=''", (mdtrt, sn))
    elif oinfno in ("2201", "2401"):
        mid = (out.get("data") or out.get("result"))["mdtrt_id"]
        c.st.update("center_mdtrt", {"valid": 0}, "mdtrt_id=?", (mid,))
    else:
        raise Fail("交易[%s]不支持冲正" % oinfno)
    return {}


# ---------------------------------------------------------------------------------------------
# Pre- and in-process analysis (3101/3102) and its feedback (3103)

def orders(x):
    """Every order row in the sent analysis input, wherever it is nested."""
    if isinstance(x, dict):
        if x.get("hilist_code") or x.get("med_list_codg"):
            yield x
        for v in x.values():
            yield from orders(v)
    elif isinstance(x, list):
        for v in x:
            yield from orders(v)


@fn("3101", "3102")
def analysis(c):
    warns = []
    for o in orders(c.inp):
        code = o.get("hilist_code") or o.get("med_list_codg")
        for rule in c.seed.get("rules", []):
            if rule["hilist_code"] == code and float(o.get("cnt") or 0) > float(rule["max_cnt"]):
                warns.append({"jr_id": str(c.st.next_no("jr_id")), "rule_id": rule["rule_id"],
                              "rule_name": rule["rule_name"], "vola_cont": "%s 数量%s超过%s" % (
                                  o.get("hilist_name", code), o.get("cnt"), rule["max_cnt"]),
                              "patn_id": str(o.get("patn_id", "")), "mdtrt_id": str(o.get("mdtrt_id", "")),
                              "vola_amt": money(o.get("sumamt") or o.get("det_item_fee_sumamt")),
                              "vola_amt_stas": "1", "sev_deg": rule.get("sev_deg", "1"),
                              "vola_evid": rule["rule_name"], "vola_bhvr_type": "1", "task_id": c.env.get("msgid", ""),
                              "volt_item": [{"jr_id": "", "rx_id": str(o.get("rx_id", "")), "hilist_code": code}]})
    return {"type": "success", "message": "", "result": warns}


@fn("3103")
def analysis_feedback(c):
    d = c.data
    for w in d.get("warns") or []:
        c.st.insert("center_warn_feedback", dict(w, warnType=d.get("warnType")))
    return {"type": "success", "message": ""}


# ---------------------------------------------------------------------------------------------
# Reconciliation (3201 totals, 3202 details, S3501 per settlement), queries (5201-5204, 5262/5267)

def setl_rows(c, d):
    sql = "SELECT * FROM center_setl WHERE setl_time>=? AND setl_time<=?"
    args = [str(d.get("stmt_begndate") or d.get("q_begntime") or "0000"), str(d.get("stmt_enddate") or d.get("q_endtime") or "9999")]
    if len(args[1]) <= 10:
        args[1] += " 23:59:59"
    for k, col in (("insutype", "insutype"), ("clr_type", "clr_type"), ("setl_optins", "clr_optins"),
                   ("psn_no", "psn_no"), ("med_type", "med_type")):
        if d.get(k):
            sql, args = sql + " AND %s=?" % col, args + [str(d[k])]
    return c.st.rows(sql, args)


@fn("3201")
def reconcile_totals(c):
    d = c.data
    rows = setl_rows(c, d)
    mine = {"medfee_sumamt": money(sum(r["medfee_sumamt"] for r in rows)),
            "fund_pay_sumamt": money(sum(r["fund_pay_sumamt"] for r in rows)),
            "acct_pay": money(sum(r["acct_pay"] for r in rows)), "fixmedins_setl_cnt": len(rows)}
    diff = [k for k in mine if k in d and money(d[k]) != money(mine[k])]
    return {"stmtinfo": {"setl_optins": d.get("setl_optins", ""), "stmt_rslt": "1" if diff else "0",
                         "stmt_rslt_dscr": ("不平：" + "，".join("%s 中心%s" % (k, mine[k]) for k in diff)) if diff else "平"}}


@fn("3202")
def reconcile_details(c):
    """明细对账: the uploaded file (file_qury_no) holds the hospital's rows, tab separated
    (setl_id, mdtrt_id, psn_no, medfee_sumamt, ...); the result file (result.txt in the zip)
    lists each settlement with its result."""
    d = c.data
    f = c.st.one("SELECT * FROM center_file WHERE file_qury_no=?", (str(d.get("file_qury_no", "")),))
    if f is None:
        raise Fail("文件查询号[%s]不存在" % d.get("file_qury_no"))
    hosp = {}
    with zipfile.ZipFile(io.BytesIO(f["content"])) as z:
        for name in z.namelist():
            for line in z.read(name).decode("utf-8", "replace").splitlines():
                cols = line.split("\t")
                if cols and cols[0]:
                    hosp[cols[0]] = cols
    lines = []
    for r in setl_rows(c, d):
        h = hosp.get(r["setl_id"])
        rslt = "0" if h and len(h) > 3 and money(h[3]) == money(r["medfee_sumamt"]) else "1"
        lines.append("\t".join(str(x) for x in (r["psn_no"], r["mdtrt_id"], r["setl_id"], r["medins_setl_id"], rslt,
                                                 r["refd_flag"], "" if rslt == "0" else "医药机构无此结算或金额不符",
                                                 r["medfee_sumamt"], r["fund_pay_sumamt"], r["acct_pay"])))
    name = "stmt%s%s" % (datetime.datetime.now().strftime("%Y%m%d%H%M%S"), c.st.next_no("stmt"))
    return {"fileinfo": save_file(c, name + ".zip", {"result.txt": "\n".join(lines)})}


@fn("S3501")
def reconcile_one(c):
    out = []
    for r in (c.inp.get("data") if isinstance(c.inp.get("data"), list) else c.env.get("data") or []):
        s = c.st.one("SELECT * FROM center_setl WHERE setl_id=?", (str(r.get("setl_id", "")),))
        ok = s is not None and money(abs(s["medfee_sumamt"])) == money(abs(float(r.get("medfee_sumamt") or 0)))
        out.append({"setl_id": r.get("setl_id"), "succ_flag": "0" if ok else "1",
                    "prmmsg": "" if ok else "中心无此结算或金额不符"})
    return {"result": out}


@fn("5201")
def query_visits(c):
    rows = c.st.rows("SELECT * FROM center_mdtrt WHERE psn_no=?", (str(c.data.get("psn_no", "")),))
    return {"mdtrtinfo": rows}


@fn("5203")
def query_settlements(c):
    d = c.data
    rows = c.st.rows("SELECT * FROM center_setl WHERE psn_no=? AND (?='' OR setl_id=?) AND (?='' OR mdtrt_id=?)",
                     (str(d.get("psn_no", "")), str(d.get("setl_id", "")), str(d.get("setl_id", "")),
                      str(d.get("mdtrt_id", "")), str(d.get("mdtrt_id", ""))))
    return {"setlinfo": rows[0] if len(rows) == 1 else rows}


@fn("5204")
def query_fees(c):
    return c.st.rows("SELECT * FROM center_fee WHERE mdtrt_id=? AND valid=1", (str(c.data.get("mdtrt_id", "")),))


@fn("5262", "5267")
def query_setl_page(c):
    d = c.data
    rows = [r for r in setl_rows(c, d) if (r["clr_optins"][:4] == "4201") == (c.infno == "5262")]
    size, num = int(d.get("page_size") or 10), int(d.get("page_num") or 1)
    return {"page_info": {"size": size, "num": num, "record_counts": len(rows)},
            "result": rows[(num - 1) * size: num * size]}


# ---------------------------------------------------------------------------------------------
# Catalogue: 1312 query, 3301/3302 map upload/delete, 1901 dictionary, 13xx downloads

@fn("1312")
def catalogue_query(c):
    d = c.data
    # hilist_code matches from the start (the material codes are looked up by their first 20 characters);
    # the fields in the order the 目录修改 lookup reads them by position (0 code, 1 name, 3 begndate, 6 enddate, 8 chrgitm_lv)
    order = ("hilist_code", "hilist_name", "insu_admdvs", "begndate", "list_type", "med_chrgitm_type", "enddate", "lmt_used_flag", "chrgitm_lv")
    rows = [dict({k: it[k] for k in order}, **it) for it in c.seed["catalogue"]
            if it["hilist_code"].startswith(str(d.get("hilist_code") or ""))]
    size, num = int(d.get("page_size") or 100), int(d.get("page_num") or 1)
    return {"data": rows[(num - 1) * size: num * size], "recordCounts": len(rows)}


@fn("3301")
def map_upload(c):
    rows = c.inp.get("data") if isinstance(c.inp.get("data"), list) else [c.data]
    for r in rows:
        catalogue_item(c, r.get("med_list_codg"))
        c.st.update("center_map", {"valid": 0}, "fixmedins_hilist_id=? AND list_type=? AND valid=1",
                    (str(r.get("fixmedins_hilist_id", "")), str(r.get("list_type", ""))))
        c.st.insert("center_map", dict(r, valid=1, time=now()))
    return {}


@fn("3302")
def map_delete(c):
    d = c.data
    if not c.st.update("center_map", {"valid": 0}, "fixmedins_hilist_id=? AND med_list_codg=? AND valid=1",
                       (str(d.get("fixmedins_hilist_id", "")), str(d.get("med_list_codg", "")))):
        raise Fail("目录对照信息[%s]不存在" % d.get("fixmedins_hilist_id"))
    return {}


@fn("1901")
def dictionary(c):
    t = str(c.data.get("type", ""))
    return {"list": [dict(x, type=t, vali_flag="1") for x in c.seed.get("dictionary", {}).get(t, [])]}


DOWNLOADS = {"1301": "101", "1302": "102", "1305": "201", "1306": "301"}


@fn(*DOWNLOADS)
def catalogue_download(c):
    """目录下载: a zip whose folder holds the catalogue rows of the list type, tab separated."""
    lt = DOWNLOADS[c.infno]
    rows = [it for it in c.seed["catalogue"] if it.get("list_type") == lt]
    keys = ("hilist_code", "hilist_name", "list_type", "chrgitm_lv", "med_chrgitm_type", "pric_uplmt_amt")
    name = "%s_%s" % (c.infno, c.st.next_no("catalogue_file"))
    txt = "\n".join("\t".join(str(r.get(k, "")) for k in keys) for r in rows)
    return dict(save_file(c, name + ".zip", {name + "/" + name + ".txt": txt}), data_cnt=len(rows))


# ---------------------------------------------------------------------------------------------
# Files: 9101 upload, 9102 download (through the client: saved locally; over HTTP: the bytes)

def save_file(c, filename, entries=None, content=None):
    if content is None:
        buf = io.BytesIO()
        with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
            for n, text in entries.items():
                z.writestr(n, text.encode("utf-8"))
        content = buf.getvalue()
    no = "F%s%06d" % (datetime.date.today().strftime("%Y%m%d"), c.st.next_no("file_qury_no"))
    c.st.insert("center_file", {"file_qury_no": no, "filename": filename, "content": content, "time": now()})
    return {"file_qury_no": no, "filename": filename, "dld_endtime": (datetime.datetime.now() +
            datetime.timedelta(days=1)).strftime("%Y-%m-%d %H:%M:%S")}


@fn("9101")
def upload_file(c):
    u = c.inp.get("fsUploadIn") or {}
    data = bytes(b & 0xFF for b in u.get("in") or [])
    if not data:
        raise Fail("上传文件内容为空")
    return save_file(c, u.get("filename", "upload.zip"), content=data)


def download(c):
    d = c.inp.get("fsDownloadIn") or {}
    return c.st.one("SELECT * FROM center_file WHERE file_qury_no=?", (str(d.get("file_qury_no", "")),))


@fn("9102")
def download_file(c):
    f = download(c)
    if f is None:
        raise Fail("文件不存在")
    folder = os.path.join(c.srv.tmpdir, "download")
    os.makedirs(folder, exist_ok=True)
    path = os.path.join(folder, os.path.basename(f["filename"]))
    with open(path, "wb") as out:
        out.write(f["content"])
    return {"filePath": path, "filename": f["filename"]}


# ---------------------------------------------------------------------------------------------
# Remote-area clearing (1608 apply, 1618 revoke; raw XML input), e-certificates, stock reports ("A" functions after the city platform)

def tag(xml, name):
    m = re.search(r"<%s>\s*(.*?)\s*</%s>" % (name, name), xml)
    return m.group(1) if m else ""


@fn("1608")
def clearing_apply(c):
    xml = str(c.env.get("input", ""))
    appy = tag(xml, "MON_SETL_APPY_ID")
    if not appy:
        raise Fail("清算申请ID(MON_SETL_APPY_ID)不能为空")
    c.st.insert("center_clearing", {"appy_id": appy, "fixmedins_no": tag(xml, "FIXMEDINS_NO"),
                                    "medfee_sumamt": tag(xml, "MEDFEE_SUMAMT"), "xml": xml, "valid": 1, "time": now(),
                                    "msgid": str(c.env.get("msgid", ""))})
    return {"clr_appy_evt_id": appy}


@fn("1618")
def clearing_revoke(c):
    """By the application id of 1608 (MON_SETL_APPY_ID): the XML's, or JSON data.clr_appy_evt_id."""
    text = str(c.env.get("input", ""))
    if text.lstrip().startswith("{"):
        evt = str((json.loads(text).get("data") or {}).get("clr_appy_evt_id", ""))
    else:
        evt = tag(text, "MON_SETL_APPY_ID")
    n = c.st.update("center_clearing", {"valid": 0}, "appy_id=? AND valid=1", (evt,))
    if not n:
        raise Fail("清算申请[%s]不存在或已撤销" % evt)
    return {}


def clr_group(r):
    """One clearing group of a 3202a/3204a clrdata row: organ, insurance/medical/clearing type and
    the period (yyyyMMdd)."""
    g = {k: str(r.get(k) or "") for k in ("setl_optins", "insutype", "med_type", "clr_type")}
    for k in ("stmt_begndate", "stmt_enddate"):
        v = str(r.get(k) or "")
        if not re.fullmatch(r"\d{8}", v):
            raise Fail("%s[%s]格式应为yyyyMMdd" % (k, v))
        g[k] = v
    return g


def clrdata(c):
    rows = c.inp.get("clrdata")
    if not isinstance(rows, list) or not rows:
        raise Fail("清算信息clrdata(数组)不能为空")
    return rows


@fn("3202a")
def clearing_apply_local(c):
    """本地清算申请: each group's fund and account amounts must equal the centre's settlements of
    that group in the period; the application is kept."""
    out = []
    for r in clrdata(c):
        g = clr_group(r)
        day = lambda v: "%s-%s-%s" % (v[:4], v[4:6], v[6:])
        rows = setl_rows(c, dict(g, stmt_begndate=day(g["stmt_begndate"]), stmt_enddate=day(g["stmt_enddate"])))
        fund, acct = money(sum(s["fund_pay_sumamt"] for s in rows)), money(sum(s["acct_pay"] for s in rows))
        if (money(r.get("fund_pay_sumamt")), money(r.get("acct_pay"))) != (fund, acct):
            raise Fail("清算金额与中心结算不符：中心基金支付%s，个人账户支付%s" % (fund, acct))
        if c.st.one("SELECT 1 FROM center_clr WHERE setl_optins=? AND insutype=? AND med_type=? AND clr_type=? AND "
                    "stmt_begndate=? AND stmt_enddate=? AND valid=1", tuple(g.values())):
            raise Fail("该分类本期已申请清算")
        evt = c.issue(g["setl_optins"])
        c.st.insert("center_clr", dict(g, clr_appy_evt_id=evt, fund_pay_sumamt=fund, acct_pay=acct, setl_cnt=len(rows),
                                       valid=1, time=now()))
        out.append(dict(g, clr_appy_evt_id=evt, fund_pay_sumamt=fund, acct_pay=acct, setl_cnt=len(rows)))
    return {"clrdata": out}


@fn("3204a")
def clearing_revoke_local(c):
    for r in clrdata(c):
        g = clr_group(r)
        if not c.st.update("center_clr", {"valid": 0}, "setl_optins=? AND insutype=? AND med_type=? AND clr_type=? AND "
                           "stmt_begndate=? AND stmt_enddate=? AND valid=1", tuple(g.values())):
            raise Fail("清算申请[%s %s-%s]不存在或已撤销" % (g["setl_optins"], g["stmt_begndate"], g["stmt_enddate"]))
    return {}


def cert_fixmedins(zipped):
    """The hospital code written in the certificate XML (tktextinfo/mdtrtInfo/fixmedinsCode) of the zip."""
    import base64
    import xml.etree.ElementTree as ET
    with zipfile.ZipFile(io.BytesIO(base64.b64decode(zipped or ""))) as z:
        for name in z.namelist():
            if name.endswith(".xml"):
                return ET.fromstring(z.read(name)).findtext("tktextinfo/mdtrtInfo/fixmedinsCode") or ""
    return ""


@fn("4901", "4905")
def ecert_upload(c):
    """电子结算凭证上传/重传: each certificate of the batch is kept with the hospital code its XML
    carries; a re-upload names certificates uploaded before (initElecSetlCertNo)."""
    d = c.data or c.inp
    rows = d.get("upldDetlList") if c.infno == "4901" else d.get("reUploadDetlDTOList")
    if not rows or not d.get("ftfileCompac"):
        raise Fail("上传明细或凭证文件(ftfileCompac)不能为空")
    code = cert_fixmedins(d["ftfileCompac"])
    for r in rows:
        if c.infno == "4905" and not c.st.one("SELECT 1 FROM center_ecert WHERE elecSetlCertNo=?", (str(r.get("initElecSetlCertNo", "")),)):
            raise Fail("原凭证[%s]未上传，不能重传" % r.get("initElecSetlCertNo"))
        c.st.insert("center_ecert", {"infno": c.infno, "upldBchno": str(d.get("upldBchno", "")),
                                     "elecSetlCertNo": str(r.get("elecSetlCertNo", "")), "setlId": str(r.get("setlId", "")),
                                     "filename": d.get("filename", ""), "xml_fixmedinsCode": code, "rea": r.get("rea", ""),
                                     "upld_no": c.issue("4901"), "time": now()})
    return {"upldBchno": d.get("upldBchno", ""), "retRslt": "1", "upldCnt": len(rows)}


@fn("4902", "5501")
def ecert_status(c):
    """4902 by batch number, 5501 by certificate number: the uploads kept."""
    d = c.data or c.inp
    key, val = ("upldBchno", d.get("upldBchno")) if c.infno == "4902" else ("elecSetlCertNo", d.get("elecSetlCertNo"))
    rows = c.st.rows("SELECT * FROM center_ecert WHERE %s=? ORDER BY ID" % key, (str(val or ""),))
    if not rows:
        raise Fail("未查询到上传记录[%s]" % val)
    return {"upldBchno": rows[-1]["upldBchno"], "elecSetlCertNo": rows[-1]["elecSetlCertNo"], "upldStas": "1",
            "upldCnt": len(rows), "detlList": [{"elecSetlCertNo": r["elecSetlCertNo"], "upldNo": r["upld_no"],
                                                "retRslt": "1", "upldTime": r["time"]} for r in rows]}


@fn("YH03")
def setl_list_print(c):
    """结算清单打印 (city platform): the settlement of the visit is printed at the centre."""
    d = c.data
    s = c.st.one("SELECT * FROM center_setl WHERE setl_id=? AND mdtrt_id=?", (str(d.get("setl_id", "")), str(d.get("mdtrt_id", ""))))
    if s is None:
        raise Fail("结算信息[%s]不存在" % d.get("setl_id"))
    c.st.insert("center_print", {"setl_id": s["setl_id"], "mdtrt_id": s["mdtrt_id"], "psn_no": s["psn_no"], "time": now()})
    return {}


# ---------------------------------------------------------------------------------------------
# E-prescriptions: 7105 query of a prescription the e-prescription centre (prescription.py) keeps

def rx(c, no):
    r = c.st.one("SELECT * FROM center_rx WHERE hiRxno=?", (str(no or ""),))
    if r is None:
        raise Fail("医保处方[%s]不存在" % no)
    return r


@fn("7105")
def rx_query(c):
    d = c.data or c.inp
    r = rx(c, d.get("hiRxno"))
    if r["mdtrtId"] != d.get("mdtrtId") or r["certno"] != d.get("certno") or r["patnName"] != d.get("psnName"):
        raise Fail("医保处方[%s]与就诊或人员信息不符" % r["hiRxno"])
    info = json.loads(r["mdtrtinfo"])
    v = c.st.one("SELECT insutype FROM center_mdtrt WHERE mdtrt_id=?", (r["mdtrtId"],)) or {}
    end = (datetime.datetime.strptime(r["prscTime"], "%Y-%m-%d %H:%M:%S") + datetime.timedelta(days=3)).strftime("%Y-%m-%d %H:%M:%S")
    return {"hiRxno": r["hiRxno"], "fixmedinsCode": r["fixmedinsCode"], "fixmedinsName": r["fixmedinsName"],
            "longRxFlag": "0", "prscTime": r["prscTime"], "rxStasCodg": r["rxStasCodg"], "rxStasName": r["rxStasName"],
            "rxTypeCode": "1", "rxTypeName": "西药中成药处方", "rxUsedStasCodg": "0", "rxUsedStasName": "未使用",
            "valiDays": 3, "valiEndTime": end,
            "rxOtpinfo": dict(info, patnName=r["patnName"], insutype=v.get("insutype", ""), pharName=r.get("pharName") or ""),
            "rxDetlList": json.loads(r["rxdrugdetail"]), "rxDiseList": json.loads(r["diseinfo"])}


# 3501 stocktaking sets the count; 3502 change (odd inv_chg_type in, even out), 3503/3504 purchase
# and its return, 3505/3506 sale and its return move it; 3507 deletes the records of a batch number.
STOCK = {"3501": ("invinfo", "inv_cnt", 0), "3502": ("invinfo", "cnt", None), "3503": ("purcinfo", "purc_retn_cnt", 1),
         "3504": ("purcinfo", "purc_retn_cnt", -1), "3505": ("selinfo", "sel_retn_cnt", -1), "3506": ("selinfo", "sel_retn_cnt", 1)}


def stock_move(c, table, infno, inp):
    """The stock ledger of the city platform (table jxc_stock) and of the centre's "A" functions
    (center_stock): one row per record with its change of the item's count."""
    no4 = infno[:4]
    if no4 == "3507":
        recs = inp.get("goodDetail") or [inp.get("data") or {}]
        n = sum(c.st.update(table, {"valid": 0}, "fixmedins_bchno=? AND valid=1", (str(r.get("fixmedins_bchno", "")),))
                for r in recs)
        if not n:
            raise Fail("未找到批次号对应的进销存信息")
        return {"retRslt": "1", "msgRslt": "删除%d条" % n}
    if no4 not in STOCK:
        c.st.insert(table + "_other", {"infno": infno, "input": inp, "time": now()})
        return {"retRslt": "1", "msgRslt": "成功"}
    key, cnt_key, sign = STOCK[no4]
    recs = inp.get(key + "Detail") or [inp.get(key) or {}]
    out = []
    for r in recs:
        code, bch = str(r.get("med_list_codg", "")), str(r.get("fixmedins_bchno", ""))
        if not code:
            raise Fail("med_list_codg不能为空")
        if bch and c.st.one("SELECT 1 FROM %s WHERE infno=? AND fixmedins_bchno=? AND valid=1" % table, (infno, bch)):
            raise Fail("批次号[%s]已上传" % bch)
        have = c.st.one("SELECT ifnull(sum(delta),0) n FROM %s WHERE med_list_codg=? AND valid=1" % table, (code,))
        have = float(have["n"]) if have else 0.0
        cnt = float(r.get(cnt_key) or 0)
        s = sign if sign is not None else (1 if int(r.get("inv_chg_type") or 1) % 2 else -1)
        delta = cnt - have if s == 0 else s * cnt
        c.st.insert(table, {"infno": infno, "med_list_codg": code, "fixmedins_bchno": bch, "delta": delta,
                            "record": r, "valid": 1, "time": now()})
        out.append({"med_list_codg": code, "fixmedins_bchno": bch, "inv_cnt": have + delta})
    return {"retRslt": "1", "msgRslt": "成功", "stock": out}


@fn("3501A", "3502A", "3503A", "3504A", "3505A", "3506A", "3507A")
def stock_report(c):
    return stock_move(c, "center_stock", c.infno, c.inp)
