"""Plain stand-in for the e-prescription centre (医保电子处方中心) at the address the plug-in names
(presCenterURL .../fixmedins/<service>), answered here as the http_proxy. The request is the
envelope {appId, encType, signType, timestamp, encData, signData}, opened as fixed.opened opens it;
the reply is plain {code, message, output}, as the plug-in reads it (code 0 = success).
  uploadChk        7101 pre-check: a valid outpatient visit, drugs in the catalogue; issues hiRxno, rxTraceCode
  rxFixmedinsSign  7102 signature: originalValue (Base64) back as rxFile with its signDigest
  rxFileUpld       7103 upload: the pre-checked prescription with a signature issued by 7102 becomes valid
  hospRxDetlQuery  7105 query (as the centre's 7105, center.py)
  rxChkInfoQuery   7106 audit result of an uploaded prescription
Prescriptions are kept in center_rx, beside the centre's visits (center_mdtrt)."""
import base64
import hashlib
import json

import center
import fixed
from core import Fail

JSON = "application/json; charset=utf-8"


def serve(srv, method, url, raw):
    service = url.path.rsplit("/", 1)[-1]
    try:
        d, secret = fixed.opened(srv, json.loads(raw.decode("utf-8-sig") or "{}"))
        if secret is None:
            raise Fail("电子处方报文须加密(encData)")
        if service not in SERVICES:
            raise Fail("电子处方中心服务[%s]不存在" % service)
        out = SERVICES[service](center.Call(srv, {"input": {"data": d}}, service))
    except Fail as e:
        return 200, {"code": -1, "message": str(e)}, JSON
    return 200, {"code": 0, "message": "成功", "output": out}, JSON


def check(c):
    d = c.data
    info = d.get("mdtrtinfo") or {}
    v = center.visit(c, info.get("mdtrtId"), "otp")
    drugs = d.get("rxdrugdetail") or []
    if not drugs:
        raise Fail("处方药品明细rxdrugdetail不能为空")
    for r in drugs:
        center.catalogue_item(c, r.get("medListCodg"))
    no = "RX%s" % c.issue(v["insuplc_admdvs"])
    trace = "TR%06d" % c.st.next_no("rxTraceCode")
    c.st.insert("center_rx", {"hiRxno": no, "rxTraceCode": trace, "mdtrtId": v["mdtrt_id"], "psn_no": v["psn_no"],
                              "patnName": v["psn_name"], "certno": v["certno"], "mdtrtinfo": info, "rxdrugdetail": drugs,
                              "diseinfo": d.get("diseinfo") or [], "rxStasCodg": "0", "rxStasName": "待上传",
                              "rxChkStasCodg": "0", "rxChkStasName": "待审核", "fixmedinsCode": info.get("fixmedinsCode", ""),
                              "fixmedinsName": info.get("fixmedinsName", ""), "prscTime": center.now()})
    return {"hiRxno": no, "rxTraceCode": trace}


def sign(c):
    value = c.data.get("originalValue") or ""
    if not value:
        raise Fail("待签名处方信息originalValue不能为空")
    digest = hashlib.sha256(base64.b64decode(value)).hexdigest().upper()
    c.st.insert("center_rx_sign", {"signDigest": digest, "fixmedinsCode": c.data.get("fixmedinsCode", ""), "time": center.now()})
    return {"rxFile": value, "signDigest": digest}


def upload(c):
    d = c.data
    r = center.rx(c, d.get("hiRxno"))
    if r["rxTraceCode"] != d.get("rxTraceCode"):
        raise Fail("处方追溯码与医保处方[%s]不符" % r["hiRxno"])
    if not c.st.one("SELECT 1 FROM center_rx_sign WHERE signDigest=?", (str(d.get("signDigest") or ""),)):
        raise Fail("处方签名signDigest[%s]无效" % d.get("signDigest"))
    keep = {k: d.get(k, "") for k in ("prscDrName", "pharName", "pharChkTime", "drCode", "pharCode", "signDigest")}
    c.st.update("center_rx", dict(keep, rxStasCodg="1", rxStasName="有效", rxChkStasCodg="1", rxChkStasName="审核通过",
                                  rxChkTime=center.now()), "hiRxno=?", (r["hiRxno"],))
    return {"hiRxno": r["hiRxno"], "rxStasCodg": "1", "rxStasName": "有效"}


def audit(c):
    r = center.rx(c, c.data.get("hiRxno"))
    if r["mdtrtId"] != c.data.get("mdtrtId") or r["certno"] != c.data.get("certno"):
        raise Fail("医保处方[%s]与就诊或人员信息不符" % r["hiRxno"])
    return {"hiRxno": r["hiRxno"], "rxChkStasCodg": r["rxChkStasCodg"], "rxChkStasName": r["rxChkStasName"], "rxChkOpnn": "",
            "rxChkTime": r.get("rxChkTime") or "", "pharName": r.get("pharName") or "", "pharCode": r.get("pharCode") or ""}


SERVICES = {"uploadChk": check, "rxFixmedinsSign": sign, "rxFileUpld": upload, "hospRxDetlQuery": center.rx_query,
            "rxChkInfoQuery": audit}
