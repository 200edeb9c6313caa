"""Plain stand-in for the services at the fixed addresses the plug-in names, answered here when
this server is the http_proxy (nothing is forwarded):
  mobile pay          POST .../org/local/api/hos/{uldFeeInfo,pay_order,refund_Order,query_order_info,revoke_order}
  city stock (进销存)  POST .../mrss-data/api/uts/callService   (SM4-encrypted envelope, encrypted reply;
                      3501-3507 stock records, 992001/992002/992004 settlement, refund, drug details)
  code lookup (替代码) POST .../api/wuhan/queryCodeRelation     (I2002)
  certificate PDFs    GET  <seed urls.ecertPdf>/<certificate no>.pdf
Mobile pay is the centre's channel: its orders are centre visits, fees and settlements."""
import datetime
import json

import center
import sm2
import sm4
from core import Fail

JSON = "application/json; charset=utf-8"


def serve(srv, method, url, raw):
    path = url.path
    try:
        if method == "GET" and path.endswith(".pdf"):
            return certificate_pdf(srv, path)
        body = json.loads(raw.decode("utf-8-sig") or "{}")
        if "/org/local/api/hos/" in path:
            return 200, mobile_pay(srv, path.rsplit("/", 1)[-1], body), JSON
        if path.endswith("/mrss-data/api/uts/callService"):
            return 200, stock_service(srv, body), JSON
        if path.endswith("/api/wuhan/queryCodeRelation"):
            return 200, code_relation(srv, body), JSON
    except Fail as e:
        return 200, {"code": -1, "success": "False", "message": str(e)}, JSON
    return 404, {"code": -1, "success": "False", "message": "no service at %s%s" % (url.netloc, path)}, JSON


def now():
    return datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S")


def opened(srv, body):
    """(business data, secret): encData decrypted with the appId's secret from the seed, its
    signData checked with the hospital's public key (over the envelope with data in plain), or the
    plain body (secret None)."""
    if not body.get("encData"):
        return body, None
    for secret in srv.seed["keys"].get(body.get("appId", ""), []):
        try:
            data = json.loads(sm4.decrypt(body["encData"], body["appId"], secret))
        except (ValueError, UnicodeDecodeError):
            continue
        signed = dict({k: v for k, v in body.items() if k not in ("encData", "signData")}, data=data)
        if not sm2.verify(signed, secret, srv.seed["sm2"]["hospitalPublicKey"], body.get("signData") or ""):
            raise Fail("验签失败：appId[%s]的签名signData不符" % body.get("appId"))
        return data, secret
    raise Fail("报文解密失败：appId[%s]无可用密钥" % body.get("appId"))


# ---------------------------------------------------------------------------------------------
# Mobile pay (6201 upload fees, 6202 pay, 6203 refund, 6301 query, 6401 revoke)

def mobile_pay(srv, action, body):
    d, _ = opened(srv, body)
    d = d["data"] if isinstance(d.get("data"), dict) else d
    fn = {"uldFeeInfo": upload_order, "pay_order": pay_order, "refund_Order": refund_order,
          "query_order_info": query_order, "revoke_order": revoke_order}.get(action)
    if fn is None:
        raise Fail("移动支付接口[%s]不存在" % action)
    return dict({"code": 0, "success": "True", "message": "成功"}, **fn(srv, d))


def centre_call(srv, infno, data, area=""):
    return center.Call(srv, {"msgid": "MP" + datetime.datetime.now().strftime("%Y%m%d%H%M%S%f"),
                             "insuplc_admdvs": area, "input": {"data": data}}, infno)


def order(srv, d):
    o = srv.store.one("SELECT * FROM mp_order WHERE payOrdId=?", (str(d.get("payOrdId", "")),))
    if o is None:
        raise Fail("支付订单[%s]不存在" % d.get("payOrdId"))
    return o


def upload_order(srv, d):
    """6201: a centre visit for the person, its fees priced, and a payment order over them."""
    p = next((x for x in srv.seed["persons"] if x["certno"] == d.get("idNo")), None)
    if p is None:
        raise Fail("未查询到人员信息[%s]" % d.get("idNo"))
    insu = next((i for i in p["insuinfo"] if i["insuplc_admdvs"] == d.get("insuplcAdmdvs")), p["insuinfo"][0])
    c = centre_call(srv, "2201", {}, insu["insuplc_admdvs"])
    mdtrt_id, _ = center.new_visit(c, {"psn_no": p["psn_no"], "insutype": insu["insutype"], "med_type": d.get("medType", ""),
                                       "begntime": now(), "insuplc_admdvs": insu["insuplc_admdvs"],
                                       "mdtrt_cert_type": d.get("mdtrtCertType", ""), "ipt_otp_no": d.get("iptOtpNo", "")}, "otp")
    fees = d.get("feedetailList") or []
    if not fees:
        raise Fail("费用明细feedetailList不能为空")
    for f in fees:
        row = {"med_list_codg": f.get("medListCodg"), "cnt": f.get("cnt"), "pric": f.get("pric"),
               "det_item_fee_sumamt": f.get("detItemFeeSumamt")}
        c.st.insert("center_fee", dict(center.price(c, row), mdtrt_id=mdtrt_id, feedetl_sn=str(f.get("feedetlSn", "")),
                                       psn_no=p["psn_no"], chrg_bchno=str(d.get("chrgBchno", "")), med_list_codg=row["med_list_codg"],
                                       medins_list_codg=f.get("medinsListCodg", ""), fee_ocur_time=now(), setl_id="", valid=1))
    pay = "MP%s%06d" % (datetime.date.today().strftime("%Y%m%d"), srv.store.next_no("payOrdId"))
    token = "TK%06d" % srv.store.next_no("payToken")
    srv.store.insert("mp_order", {"payOrdId": pay, "payToken": token, "mdtrt_id": mdtrt_id, "psn_no": p["psn_no"],
                                  "insutype": insu["insutype"], "insuplc_admdvs": insu["insuplc_admdvs"], "ordStas": "0",
                                  "setl_id": "", "medOrgOrd": str(d.get("medOrgOrd", "")), "time": now()})
    return {"payOrdId": pay, "payToken": token, "insutype": insu["insutype"], "insuplcAdmdvs": insu["insuplc_admdvs"],
            "extData": {"mdtrtId": mdtrt_id, "psnNo": p["psn_no"]}}


def pay_order(srv, d):
    """6202: the order's visit settled with the personal account; the shares come back."""
    o = order(srv, d)
    if o["ordStas"] != "0" or str(d.get("payToken", "")) != o["payToken"]:
        raise Fail("订单[%s]状态不可支付或payToken不符" % o["payOrdId"])
    c = centre_call(srv, "2207", {"mdtrt_id": o["mdtrt_id"], "insutype": o["insutype"], "acct_used_flag": "1"}, o["insuplc_admdvs"])
    s = center.settle(c, "otp", True)["setlinfo"]
    srv.store.update("mp_order", {"ordStas": "6", "setl_id": s["setl_id"]}, "payOrdId=?", (o["payOrdId"],))
    pre = {k: v for k, v in s.items() if k != "setl_id"}
    return {"payOrdId": o["payOrdId"], "ordStas": "6", "feeSumamt": s["medfee_sumamt"], "ownPayAmt": s["psn_cash_pay"],
            "psnAcctPay": s["acct_pay"], "fundPay": s["fund_pay_sumamt"], "deposit": center.money(d.get("deposit")),
            "extData": {"preSetl": pre}}


def refund_order(srv, d):
    """6203: the order's settlement refunded in the centre (the sent amounts must be its own)."""
    o = order(srv, d)
    s = srv.store.one("SELECT * FROM center_setl WHERE setl_id=? AND refd_flag=0", (o["setl_id"],))
    if s is None:
        raise Fail("订单[%s]无可退款的结算" % o["payOrdId"])
    if center.money(d.get("totlRefdAmt")) != center.money(s["medfee_sumamt"]):
        raise Fail("退款总额%s与结算总额%s不符" % (d.get("totlRefdAmt"), s["medfee_sumamt"]))
    back = center.refund(centre_call(srv, "2208", {}, o["insuplc_admdvs"]), s)["setlinfo"]
    srv.store.update("mp_order", {"ordStas": "7"}, "payOrdId=?", (o["payOrdId"],))
    return {"payOrdId": o["payOrdId"], "ordStas": "7", "appRefdSn": d.get("appRefdSn", ""), "extData": {"setlInfo": back}}


def query_order(srv, d):
    """6301: the order's status and its settlement."""
    o = order(srv, d)
    s = srv.store.one("SELECT * FROM center_setl WHERE setl_id=?", (o["setl_id"],)) if o["setl_id"] else None
    info = {k: v for k, v in (s or {}).items() if k not in ("ID", "valid", "refd_flag", "init_setl_id", "kind")}
    return {"payOrdId": o["payOrdId"], "ordStas": o["ordStas"], "extData": {"SETLINFO": dict(info, ordStas=o["ordStas"])}}


def revoke_order(srv, d):
    """6401: an unpaid order is withdrawn with its visit."""
    o = order(srv, d)
    if o["ordStas"] != "0":
        raise Fail("订单[%s]已支付，请走退款" % o["payOrdId"])
    srv.store.update("center_fee", {"valid": 0}, "mdtrt_id=?", (o["mdtrt_id"],))
    srv.store.update("center_mdtrt", {"valid": 0}, "mdtrt_id=?", (o["mdtrt_id"],))
    srv.store.update("mp_order", {"ordStas": "9"}, "payOrdId=?", (o["payOrdId"],))
    return {"payOrdId": o["payOrdId"], "ordStas": "9"}


# ---------------------------------------------------------------------------------------------
# City stock management: the decrypted centre envelope (3501-3507, 9920xx) kept and answered

def stock_service(srv, body):
    env, secret = opened(srv, body)
    if secret is None:
        raise Fail("进销存报文须加密(encData)")
    infno = str(env.get("infno", ""))
    c = center.Call(srv, env, infno)
    try:
        inp = env.get("input") or {}
        out = jxc_report(c, infno, inp) if infno.startswith("9920") else center.stock_move(c, "jxc_stock", infno, inp)
        code, msg = 0, ""
    except Fail as e:
        out, code, msg = None, -1, str(e)
    reply = {"infcode": code, "err_msg": msg, "output": out, "inf_refmsgid": env.get("msgid", ""), "respond_time": now()}
    text = json.dumps(reply, ensure_ascii=False)
    return {"code": 0, "message": "成功", "data": {"encData": sm4.encrypt(text, body["appId"], secret),
                                                   "signData": sm2.sign(reply, secret, srv.seed["sm2"]["platformPrivateKey"])}}


def jxc_report(c, infno, inp):
    """992001 a settlement, 992002 its refund (init_setl_id uploaded by 992001 before), 992004 the
    X/Z coded drug details of a settlement: each names a settlement the centre made; kept per setl_id."""
    info = inp.get("setlinfo") or inp.get("data") or {}
    s = c.st.one("SELECT * FROM center_setl WHERE setl_id=?", (str(info.get("setl_id") or ""),))
    if s is None:
        raise Fail("结算[%s]不存在" % info.get("setl_id"))
    if infno == "992002" and (s["init_setl_id"] != info.get("init_setl_id") or not c.st.one(
            "SELECT 1 FROM jxc_report WHERE infno='992001' AND setl_id=?", (s["init_setl_id"],))):
        raise Fail("原结算[%s]不是该退费的原结算或未上传" % info.get("init_setl_id"))
    drugs = inp.get("drugdetail")
    if infno == "992004" and not drugs:
        raise Fail("药品明细drugdetail不能为空")
    c.st.insert("jxc_report", {"infno": infno, "setl_id": s["setl_id"], "init_setl_id": s["init_setl_id"],
                               "psn_no": s["psn_no"], "medfee_sumamt": s["medfee_sumamt"], "drug_cnt": len(drugs or []),
                               "record": inp, "time": now()})
    return {"retRslt": "1", "msgRslt": "成功"}


# ---------------------------------------------------------------------------------------------
# Code lookup (I2002): the catalogue maps holding any of the sent codes

def code_relation(srv, body):
    codes = {str(v) for v in body.values() if isinstance(v, (str, int)) and str(v)}
    if not codes:
        raise Fail("查询编码不能为空")
    rows = [m for m in srv.store.rows("SELECT * FROM BS_MedInsuDirMap WHERE ValidFlag=1")
            if str(m["HisCode"]) in codes or str(m["InsuCode"]) in codes]
    data = [{"fixmedins_hilist_id": m["HisCode"], "fixmedins_hilist_name": m["HisName"], "hilist_code": m["InsuCode"],
             "hilist_name": m["InsuName"], "list_type": m.get("ListType", "")} for m in rows]
    return {"code": 0, "message": "成功", "body": {"infcode": 0, "err_msg": "", "output": {"data": data}}}


# ---------------------------------------------------------------------------------------------
# Certificate PDF (pdfUrl of the e-certificate input)

def certificate_pdf(srv, path):
    no = path.rsplit("/", 1)[-1][:-4]
    s = srv.store.one("SELECT * FROM his_settlement WHERE InvNo=?", (no,))
    if s is None:
        return 404, {"code": -1, "message": "凭证[%s]不存在" % no}, JSON
    lines = ["Electronic settlement certificate %s" % no, "setl_id %s  mdtrt_id %s" % (s["setl_id"], s["mdtrt_id"]),
             "total %s  fund %s  account %s  cash %s" % (s["sumamt"], s["ybAmt"], s["psnAcctAmt"], s["psnCashAmt"]),
             "date %s" % s["PrintDate"]]
    return 200, pdf(lines), "application/pdf"


def pdf(lines):
    """A one-page PDF showing the lines (Helvetica, ASCII)."""
    esc = lambda t: t.replace("\\", "\\\\").replace("(", "\\(").replace(")", "\\)")
    text = "BT /F1 12 Tf 50 780 Td 16 TL " + " ".join("(%s) '" % esc(t) for t in lines) + " ET"
    objs = ["<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            "<< /Length %d >>\nstream\n%s\nendstream" % (len(text), text),
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"]
    out, offsets = b"%PDF-1.4\n", []
    for i, o in enumerate(objs, 1):
        offsets.append(len(out))
        out += ("%d 0 obj\n%s\nendobj\n" % (i, o)).encode("latin-1")
    xref = len(out)
    out += ("xref\n0 %d\n0000000000 65535 f \n" % (len(objs) + 1)).encode()
    out += b"".join(("%010d 00000 n \n" % off).encode() for off in offsets)
    out += ("trailer\n<< /Size %d /Root 1 0 R >>\nstartxref\n%d\n%%%%EOF\n" % (len(objs) + 1, xref)).encode()
    return out
