"""Plain stand-in for the insurance platform (云医保平台): one handler per code the plug-in sends.
It keeps sign-ins, registrations, per-visit insurance info, fees, settlements, logs, clearing
records and catalogue maps in SQLite tables named as the plug-in's SQL (sqlStr) names them
(BS_MedInsuSettlement, BS_MedInsuRegisterInfo, BS_MedInsuTransactionLog, ...)."""
import datetime
import json

from core import Env, Fail

CODES = {}


def code(*codes):
    def put(fn):
        for c in codes:
            CODES[c] = fn
        return fn
    return put


def now():
    return datetime.datetime.now().strftime("%Y-%m-%d %H:%M:%S")


def num(x):
    """An amount as the platform hands it back: two decimals, a whole number without them."""
    v = round(float(x or 0) + 1e-9, 2)
    return int(v) if v == int(v) else v


def keyed(row):
    """The id columns under the names the plug-in's SQL uses (Hospital_Dr, Adm_Dr, Interface_Dr)
    beside the names it sends."""
    r = dict(row)
    for src, dst in (("HospitalDr", "Hospital_Dr"), ("hospitalDr", "Hospital_Dr"), ("AdmDr", "Adm_Dr"),
                     ("admID", "Adm_Dr"), ("AdmID", "Adm_Dr"), ("InterfaceDr", "Interface_Dr"), ("interfaceDr", "Interface_Dr")):
        if src in r and dst not in r:
            r[dst] = r[src]
    return r


# ---------------------------------------------------------------------------------------------
# Queries by the given SQL (T-SQL rewritten for SQLite)

@code("09010059", "09010061", "09010062", "09010069", "09010081", "09010140")
def sql_query(req):
    """结算/挂号/清算/日志查询: runs params[0].sqlStr."""
    sql, = req.need("sqlStr")
    return {"data": req.st.tsql(sql)}


# ---------------------------------------------------------------------------------------------
# Sign-in, interface, logs

@code("09010129")
def is_signed(req):
    p = req.p
    r = req.st.one('SELECT SignNO FROM BS_MedInsuSignRecord WHERE Hospital_Dr=? AND Interface_Dr=? AND UserID=? '
                   'AND SignDate=? ORDER BY ID DESC', (p.get("HospitalDr"), p.get("InterfaceDr"),
                                                      str(p.get("UserID", "")), p.get("SignDate")))
    return {"SignNO": r["SignNO"] if r else ""}


@code("09010130")
def save_sign(req):
    req.need("SignNO")
    row = keyed(req.p)
    row["UserID"] = str(row.get("UserID", ""))
    row["SignDate"] = str(row.get("SignTime") or now())[:10]
    return {"ID": req.st.insert("BS_MedInsuSignRecord", row)}


@code("09010131")
def common_interface(req):
    dr = str(req.p.get("InterfaceDr", ""))
    return {"InterfaceDr_TY": str(req.seed.get("interfaces", {}).get(dr, dr))}


@code("09010021")
def save_log(req):
    """交易日志: the centre call's envelopes, kept as JSON text with the msgid and infno."""
    p = req.p
    inp = p.get("inParam") or {}
    row = keyed({k: v for k, v in p.items() if k not in ("inParam", "outParam", "inParamPlain", "outParamPlain")})
    row.update(MSGID=str(inp.get("msgid", "")), infno=str(inp.get("infno", "")),
               insuplc_admdvs=str(inp.get("insuplc_admdvs", "")), InParam=json.dumps(inp, ensure_ascii=False),
               OutParam=json.dumps(p.get("outParam"), ensure_ascii=False),
               InparamPlain=json.dumps(p.get("inParamPlain"), ensure_ascii=False),
               OutparamPlain=json.dumps(p.get("outParamPlain"), ensure_ascii=False), PSNNO=str(p.get("psn_no") or ""),
               InfDate=now()[:10], OccurTime=now(), validflag=1,
               **{k: str(inp.get(k, "")) for k in ("inf_time", "mdtrtarea_admvs", "opter", "recer_sys_code")})
    return {"ID": req.st.insert("BS_MedInsuTransactionLog", row)}


# ---------------------------------------------------------------------------------------------
# Patient code conversion, registrations, per-visit insurance info

def names(req, row):
    """Each coded field gets a *_name from the seed's dictionary (e.g. insutype -> insutype_name)."""
    out = dict(row)
    for k, v in row.items():
        for d in req.seed.get("dictionary", {}).get(k, []):
            if d["value"] == str(v):
                out[k + "_name"] = d["label"]
    return out


@code("09010054")
def convert_patient(req):
    """患者信息编码转换: the card output with names beside its codes."""
    out = req.p.get("output") or {}
    if not out.get("baseinfo"):
        raise Fail("读卡信息output.baseinfo为空")
    return {"baseinfo": names(req, out["baseinfo"]),
            "insuinfo": [names(req, r) for r in out.get("insuinfo") or []],
            "idetinfo": [names(req, r) for r in out.get("idetinfo") or []]}


@code("09010044")
def save_register(req):
    """新增登记信息 (Type 1 住院, 3 门诊, 4 移动支付)."""
    req.need("AdmDr", "InsuRegID")
    row = keyed(req.p)
    row["Pat_Name"] = row.get("PatientName", "")
    # the readers also use these names
    row.update(AdmID=row.get("Adm_Dr"), Cert_Type=row.get("CertificateType", ""), Cert_NO=row.get("CertificateNO", ""),
               med_type=row.get("MedicalType", ""), insuplc_admdvs=row.get("InsuranceAreaCode", ""),
               mdtrtarea_admvs=row.get("TreatmentAreaCode", ""))
    return {"ID": req.st.insert("BS_MedInsuRegisterInfo", row)}


def reg_where(p, with_id=True):
    sql, args = "Hospital_Dr=? AND Interface_Dr=? AND Adm_Dr=? AND Type=? AND ValidFlag=1", \
                [p.get("HospitalDr"), p.get("InterfaceDr"), p.get("AdmDr"), str(p.get("Type"))]
    if with_id and p.get("InsuRegID"):
        sql, args = sql + " AND InsuRegID=?", args + [str(p["InsuRegID"])]
    return sql, args


@code("09010132")
def cancel_register(req):
    where, args = reg_where(req.p)
    if not req.st.update("BS_MedInsuRegisterInfo", {"ValidFlag": 0, "RegState": 0, "CancelTime": now()}, where, args):
        raise Fail("未找到有效的登记信息[AdmDr=%s, InsuRegID=%s]" % (req.p.get("AdmDr"), req.p.get("InsuRegID")))
    return {}


@code("09010133")
def query_register(req):
    where, args = reg_where(req.p)
    r = req.st.one("SELECT * FROM BS_MedInsuRegisterInfo WHERE %s ORDER BY ID DESC" % where, args)
    if r is None:
        raise Fail("未查询到有效的登记信息[AdmDr=%s]" % req.p.get("AdmDr"))
    return Env(data=r, result=r)


@code("09010070")
def save_pat_insu(req):
    """插入患者该次就诊参保信息."""
    return {"ID": req.st.insert("BS_MedInsuPatInsuInfo", dict(keyed(req.p), OccurTime=now()))}


# ---------------------------------------------------------------------------------------------
# Fees: HIS fees converted with the catalogue map, stored, updated from the centre's pricing

def fee_rows(req):
    rows = req.params if isinstance(req.params, list) else []
    if not rows:
        raise Fail("费用明细params不能为空")
    return rows


@code("09010046")
def insert_fees(req):
    b = req.body
    for r in fee_rows(req):
        # cnt kept as text, as the fee upload sends it ("5.0000"), also when mobile pay's numbers come first
        req.st.insert("BS_MedInsuFeeDetail", dict(r, cnt=str(r.get("cnt", "")), Hospital_Dr=b.get("HospitalDr"), Adm_Dr=b.get("admID"),
                                                  MdtrtID=str(b.get("mdtrt_id") or r.get("mdtrt_id", "")),
                                                  ValidFlag=0 if r.get("validFlag") == "N" else 1, OccurTime=now()))
    return {"count": len(req.params)}


PRICED = ("fulamt_ownpay_amt", "overlmt_amt", "preselfpay_amt", "inscp_scp_amt", "chrgitm_lv",
          "med_chrgitm_type", "selfpay_prop", "pric_uplmt_amt", "lmt_used_flag")


@code("09010135")
def update_fees(req):
    b = req.body
    for r in fee_rows(req):
        vals = {k: r[k] for k in PRICED if k in r}
        if not req.st.update("BS_MedInsuFeeDetail", vals, "Adm_Dr=? AND MdtrtID=? AND feedetl_sn=? AND ValidFlag=1",
                             (b.get("admID"), str(b.get("mdtrt_id", "")), str(r.get("feedetl_sn", "")))):
            raise Fail("费用明细[%s]不存在" % r.get("feedetl_sn"))
    return {"count": len(req.params)}


@code("09010134")
def delete_fees(req):
    n = req.st.update("BS_MedInsuFeeDetail", {"ValidFlag": 0}, "Adm_Dr=? AND MdtrtID=? AND ValidFlag=1",
                      (req.p.get("admID"), str(req.p.get("mdtrt_id", ""))))
    return {"count": n}


@code("09010136")
def sum_fees(req):
    r = req.st.one("SELECT sum(det_item_fee_sumamt) s, sum(fulamt_ownpay_amt) f, sum(overlmt_amt) o, "
                   "sum(preselfpay_amt) p, sum(inscp_scp_amt) i, count(*) n FROM BS_MedInsuFeeDetail "
                   "WHERE Adm_Dr=? AND MdtrtID=? AND ValidFlag=1", (req.p.get("admID"), str(req.p.get("mdtrt_id", "")))) \
        or dict(s=0, f=0, o=0, p=0, i=0, n=0)  # no fee stored yet
    data = {"Sumamt": num(r["s"]), "FullOwnPayAmount": num(r["f"]), "OverLimitAmount": num(r["o"]),
            "PreSelfPayAmount": num(r["p"]), "InScopeAmount": num(r["i"]), "Count": r["n"]}
    return Env(data=data, result=data)


def mapped(req, his_code):
    return req.st.one("SELECT * FROM BS_MedInsuDirMap WHERE HisCode=? AND ValidFlag=1 ORDER BY ID DESC", (his_code,))


@code("09010137")
def convert_fees(req):
    """HIS费用转换医保目录: each HIS fee row in the centre's feedetail shape; a row whose item
    has no map keeps its HIS code and gets validFlag N (not uploaded)."""
    p = req.p
    out = []
    for f in p.get("data") or []:
        m = mapped(req, f["itemCode"])
        out.append({
            "feedetl_sn": str(f["feeID"]), "init_feedetl_sn": "", "mdtrt_id": p.get("mdtrt_id", ""),
            "psn_no": p.get("psn_no", ""), "drord_no": f.get("ordID", ""), "med_type": p.get("med_type", ""),
            "chrg_bchno": str(p.get("admID", "")), "dise_codg": "", "rxno": f.get("rxno", ""), "rx_circ_flag": "0",
            "fee_ocur_time": f["feeTime"], "med_list_codg": m["InsuCode"] if m else f["itemCode"],
            "medins_list_codg": f["itemCode"], "medins_list_name": f["itemDesc"], "med_list_spc": f.get("spec", ""),
            "medins_list_desc": f["itemDesc"], "spec": f.get("spec", ""), "doseForm": f.get("doseForm", ""),
            "det_item_fee_sumamt": num(f["amount"]), "cnt": f["qty"], "pric": f["price"], "sin_dos_dscr": f.get("dose", ""),
            "used_frqu_dscr": f.get("freq", ""), "prd_days": f.get("days", ""), "medc_way_dscr": f.get("way", ""),
            "bilg_dept_codg": f["deptCode"], "bilg_dept_name": f["deptName"], "bilg_dr_codg": f["drCode"],
            "bilg_dr_name": f["drName"], "acord_dept_codg": f["deptCode"], "acord_dept_name": f["deptName"],
            "orders_dr_code": f["drCode"], "orders_dr_name": f["drName"], "hosp_appr_flag": "1",
            "tcmdrug_used_way": "", "etip_flag": "", "etip_hosp_code": "", "dscg_tkdrug_flag": "", "matn_fee_flag": "",
            "comb_no": "", "memo": "", "validFlag": "Y" if m else "N"})
    return Env(data=out, result=out)


# ---------------------------------------------------------------------------------------------
# Settlements: the centre's setlinfo under the BS_MedInsuSettlement column names

SETL_COLUMNS = {
    "setl_id": "SettlementID", "mdtrt_id": "MdtrtID", "pay_ord_id": "PayOrdID", "psn_no": "PersonnelNO",
    "psn_name": "PatientName", "certno": "CertificateNO", "psn_cert_type": "PsnCertType", "gend": "Gender",
    "naty": "Nation", "brdy": "BirthDay", "age": "Age", "insutype": "InsuranceType", "psn_type": "PersonType",
    "cvlserv_flag": "CivilserviceFlag", "setl_time": "SettlementDateTime", "mdtrt_cert_type": "MdtrtCertType",
    "med_type": "MedicalType", "medfee_sumamt": "Sumamt", "fulamt_ownpay_amt": "OwnPayAmount",
    "overlmt_selfpay": "OverLimitAmount", "preselfpay_amt": "PreSelfPayAmount", "inscp_scp_amt": "InPolicyRangeAmount",
    "act_pay_dedc": "ActualPayDeductible", "hifp_pay": "HealthInsurancePay", "pool_prop_selfpay": "HealthInsuranceRatio",
    "cvlserv_pay": "CivilserviceAllowancePay", "hifes_pay": "EnterpriseSupplementPay", "hifmi_pay": "SeriousIllnessPay",
    "hifob_pay": "LargeExpensesSupplementPay", "maf_pay": "MedicalAssistPay", "hosp_part_amt": "HospitalPartAmount",
    "oth_pay": "OtherPay", "fund_pay_sumamt": "FundPaySumamt", "psn_part_amt": "PersonPaySumamt",
    "acct_pay": "AccountPaySumamt", "psn_cash_pay": "PersonCashPay", "balc": "Balance",
    "acct_mulaid_pay": "AccountMutualAidAmount", "medins_setl_id": "OrganSettlementID", "clr_optins": "ClearingOrgan",
    "clr_way": "ClearingWay", "clr_type": "ClearingType", "msgid": "MSGID", "admType": "AdmType", "billID": "BillID",
    "recordID": "RecordID", "insuplc_admdvs": "InsuranceAreaCode", "HospitalDr": "Hospital_Dr", "admID": "Adm_Dr",
    "AdmDr": "Adm_Dr", "interfaceDr": "Interface_Dr", "InterfaceDr": "Interface_Dr"}
AMOUNT_COLUMNS = ("Sumamt", "OwnPayAmount", "OverLimitAmount", "PreSelfPayAmount", "InPolicyRangeAmount",
                  "ActualPayDeductible", "HealthInsurancePay", "HealthInsuranceRatio", "CivilserviceAllowancePay",
                  "EnterpriseSupplementPay", "SeriousIllnessPay", "LargeExpensesSupplementPay", "MedicalAssistPay",
                  "HospitalPartAmount", "OtherPay", "FundPaySumamt", "PersonPaySumamt", "AccountPaySumamt",
                  "PersonCashPay", "Balance", "AccountMutualAidAmount")


def settlement_row(p):
    row = {}
    for k, v in p.items():
        row.setdefault(SETL_COLUMNS.get(k, k), v)
    for k in AMOUNT_COLUMNS:
        if k in row:
            row[k] = num(row[k] if row[k] != "" else 0)
    # the readers also use these names
    row.update(AdmID=row.get("Adm_Dr"), insuplc_admdvs=row.get("InsuranceAreaCode", ""),
               SettlementTime=row.get("SettlementDateTime", ""), infno=str(row.get("AdmType", "")))
    return row


@code("09010051")
def save_settlement(req):
    req.need("setl_id")
    row = settlement_row(req.p)
    if req.st.one("SELECT 1 FROM BS_MedInsuSettlement WHERE SettlementID=? AND BillType=1 AND ValidFlag=1",
                  (row["SettlementID"],)):
        raise Fail("结算信息[%s]已存在" % row["SettlementID"])
    return {"ID": req.st.insert("BS_MedInsuSettlement", row)}


@code("09010089")
def update_settlement(req):
    """通过订单号更新结算信息 (移动支付确认): the sent columns replace the stored ones."""
    pay, = req.need("PayOrdID")
    row = settlement_row(req.p)
    row.pop("ID", None)
    if not req.st.update("BS_MedInsuSettlement", row, "PayOrdID=? AND BillType=1 AND ValidFlag=1", (str(pay),)):
        raise Fail("订单[%s]无有效结算信息" % pay)
    return {}


@code("09010052")
def cancel_settlement(req):
    """取消结算: the settlement turns invalid and a refund row (BillType -1, same SettlementID,
    CancelSettlementID = the centre's refund id) is added."""
    p = req.p
    sid, = req.need("setl_id")
    s = req.st.one("SELECT * FROM BS_MedInsuSettlement WHERE SettlementID=? AND Hospital_Dr=? AND BillType=1 "
                   "AND ValidFlag=1 ORDER BY ID DESC", (str(sid), p.get("HospitalDr")))
    if s is None:
        raise Fail("未找到有效的结算信息[%s]" % sid)
    req.st.update("BS_MedInsuSettlement", {"ValidFlag": 0, "CancelSettlementID": str(p.get("new_setl_id", ""))},
                  "ID=?", (s["ID"],))
    refund = dict(s, BillType=-1, ValidFlag=0, CancelSettlementID=str(p.get("new_setl_id", "")),
                  MSGID=str(p.get("msgid", "")), OccurTime=p.get("OccurTime") or now(), updateUserID=p.get("updateUserID"))
    return {"ID": req.st.insert("BS_MedInsuSettlement", refund)}


@code("09010139")
def save_settlement_detail(req):
    p = req.p
    for d in p.get("setldetail") or []:
        req.st.insert("BS_MedInsuSettlementDetail", keyed(dict(d, HospitalDr=p.get("HospitalDr"), admID=p.get("admID"),
                                                                 setl_id=p.get("setl_id"), mdtrt_id=p.get("mdtrt_id"),
                                                                 psn_no=p.get("psn_no"), msgid=p.get("msgid"))))
    return {"count": len(p.get("setldetail") or [])}


@code("09010138")
def convert_settlement(req):
    """结算信息编码转换: setlinfo and setldetail with names beside their codes."""
    out = req.p.get("output") or {}
    if not out.get("setlinfo"):
        raise Fail("结算信息output.setlinfo为空")
    return {"setlinfo": names(req, out["setlinfo"]), "setldetail": [names(req, d) for d in out.get("setldetail") or []]}


LEVELS = {"01": "甲类", "02": "乙类", "03": "丙类"}
# med_chrgitm_type 01..14 -> the prefixes of the settlement list's classification row
CLASSES = ["cwf", "zcf", "jcf", "hyf", "zlf", "ssf", "hlf", "wsclf", "xyf", "zyypf", "zcyf", "ybzlf", "ghf", "qt"]


@code("09010066")
def settlement_list(req):
    """结算单信息: the settlement, its registration, the visit's insurance info and the fees
    summed by charge level and by charge type."""
    p = req.p
    st = req.st
    sid, = req.need("SettlementID")
    rows = st.rows("SELECT * FROM BS_MedInsuSettlement WHERE SettlementID=? AND (?='' OR ValidFlag=?) "
                   "AND (?='' OR BillType=?) ORDER BY ID DESC", (str(sid), str(p.get("ValidFlag", "")), str(p.get("ValidFlag", "")),
                                                                  str(p.get("BillType", "")), str(p.get("BillType", ""))))
    if not rows:
        raise Fail("未找到结算信息[%s]" % sid)
    s = rows[0]
    reg = st.rows("SELECT * FROM BS_MedInsuRegisterInfo WHERE InsuRegID=? ORDER BY ID DESC", (s["MdtrtID"],))
    pat = st.rows("SELECT * FROM BS_MedInsuPatInsuInfo WHERE MdtrtID=? OR (Adm_Dr=? AND MdtrtID='') ORDER BY ID DESC",
                  (s["MdtrtID"], s["Adm_Dr"]))
    fees = st.rows("SELECT * FROM BS_MedInsuFeeDetail WHERE MdtrtID=?", (s["MdtrtID"],))
    fees = [f for f in fees if f["ValidFlag"] == 1] or fees
    total = lambda fs, k: num(sum(float(f.get(k) or 0) for f in fs))
    levels = [{"ChargeItemLevel": lv, "ChargeItemLevelName": name,
               "Summat": total([f for f in fees if f.get("chrgitm_lv") == lv], "det_item_fee_sumamt")}
              for lv, name in LEVELS.items()]
    cls = {}
    for i, prefix in enumerate(CLASSES + ["total"]):
        fs = fees if prefix == "total" else [f for f in fees if str(f.get("med_chrgitm_type", "14")).zfill(2) == "%02d" % (i + 1)]
        for suffix, key in (("Summat", "det_item_fee_sumamt"), ("InScope", "inscp_scp_amt"), ("PreSelfPay", "preselfpay_amt"),
                            ("OverLimit", "overlmt_amt"), ("FullOwnPay", "fulamt_ownpay_amt")):
            cls[prefix + suffix] = str(total(fs, key))
    return {"data": {"settlement": rows[:1], "reginfo": reg[:1], "patinsuinfo": pat[:1],
                     "chargeItemLvFee": levels, "classification": [cls]}}


# ---------------------------------------------------------------------------------------------
# Clearing records, prescriptions, general records, e-certificates

@code("09010067")
def clearing_record(req):
    """清算记录: a row with ValidFlag -1 revokes the stored one (ApplyID + ClrType); others are added."""
    for r in req.params if isinstance(req.params, list) else []:
        row = keyed(r)
        row["Hosp_Dr"] = row.get("Hospital_Dr")
        if str(r.get("ValidFlag")) == "-1":
            if not req.st.update("BS_MedInsuClearingRecord", {"ValidFlag": -1, "RevokeBusinessID": r.get("InsuBusinessID", "")},
                                 "ApplyID=? AND ClrType=? AND ValidFlag=1", (str(r.get("ApplyID", "")), str(r.get("ClrType", "")))):
                raise Fail("清算记录[%s]不存在或已撤销" % r.get("ApplyID"))
        else:
            req.st.insert("BS_MedInsuClearingRecord", row)
    return {}


@code("09010098")
def prescription_record(req):
    return {"ID": req.st.insert("BS_MedInsuPresCirRecord", dict(keyed(req.p), OccurTime=now()))}


@code("09010099")
def prescription_records(req):
    """电子处方上传记录: the hospital's records stored in [StartTime, EndTime], of the certificate Certno when given."""
    p = req.p
    return {"data": req.st.rows("SELECT * FROM BS_MedInsuPresCirRecord WHERE Hospital_Dr=? AND OccurTime>=? AND OccurTime<=? "
                                "AND (?='' OR Certno=?) ORDER BY ID", (p.get("HospitalDr"), p.get("StartTime", ""), p.get("EndTime", ""),
                                                                       p.get("Certno", ""), p.get("Certno", "")))}


@code("02020007")
def common_record(req):
    """通用记录表: businessCode + businessID with input/output kept as JSON."""
    p = req.p
    return {"ID": req.st.insert("BS_CommonRecord", {"businessCode": p.get("businessCode", ""),
                                                    "businessID": str(p.get("businessID", "")), "memo": p.get("memo", ""),
                                                    "input": p.get("input"), "output": p.get("output"), "OccurTime": now()})}


@code("09010128")
def match_ecert_uploads(req):
    """电子凭证清单匹配上传记录: each HIS row gets the last upload's batch number (UpldBchno)."""
    out = []
    for r in req.params if isinstance(req.params, list) else []:
        u = req.st.one("SELECT memo FROM BS_CommonRecord WHERE businessCode='EcSettlCertUpload' AND businessID=? "
                       "ORDER BY ID DESC", (str(r.get("InvNo", "")),))
        out.append(dict(r, UpldBchno=u["memo"] if u else ""))
    return Env(data=out, result=out)


@code("09010141")
def convert_ecert_input(req):
    """电子结算凭证入参转换: the HIS input plus the certificate PDF's address."""
    d = dict(req.p.get("data") or {})
    no = d.get("elecSetlCertNo") or next((x["tktextinfo"]["billInfo"]["elecSetlCertNo"] for x in d.get("xml") or []), "")
    d["pdfUrl"] = "%s/%s.pdf" % (req.seed["urls"]["ecertPdf"], no)
    return Env(data=d, result=d)


# ---------------------------------------------------------------------------------------------
# Catalogue maps (HIS item -> insurance item)

@code("09010142")
def update_map_by_centre(req):
    """更新对照目录: the name, level and level name sent (a field not sent is kept)."""
    p = req.p
    sent = {k: p[f] for k, f in (("InsuName", "Name"), ("ChargeItemLevel", "ChargeItemLevel"),
                                 ("ChargeItemLevelName", "ChargeItemLevelName")) if f in p}
    n = req.st.update("BS_MedInsuDirMap", dict(sent, UpdateTime=now()), "InsuCode=? AND ValidFlag=1", (str(p.get("Code", "")),))
    return {"count": n}


def with_map(req, rows):
    out = []
    for r in rows or []:
        m = mapped(req, r.get("itemCode") or r.get("HisCode"))
        out.append(dict(r, HisCode=r.get("itemCode", r.get("HisCode")), InsuCode=m["InsuCode"] if m else "",
                        InsuName=m["InsuName"] if m else "", ChargeItemLevel=m["ChargeItemLevel"] if m else "",
                        ChargeItemLevelName=m["ChargeItemLevelName"] if m else "", flag="已对照" if m else "未对照"))
    return out


@code("09010143")
def convert_his_dir(req):
    return {"Data": with_map(req, req.p.get("Data")), "TotalCount": req.p.get("TotalCount") or 0}


@code("09010145")
def unmapped_his_dir(req):
    rows = [r for r in with_map(req, req.p.get("Data")) if r["flag"] == "未对照"]
    return {"Data": rows, "TotalCount": len(rows)}


@code("09010144")
def mapped_dir(req):
    """已对照目录 (分页): each map with HisCode and InsuCode first (the 目录修改 lookup reads the second column)."""
    p, pg = req.p, (req.body.get("pagination") or [{}])[0]
    like = "%" + str(p.get("alias", "")) + "%"
    rows = req.st.rows("SELECT * FROM BS_MedInsuDirMap WHERE ValidFlag=1 AND (?='' OR HisType=?) AND "
                       "(HisCode LIKE ? OR HisName LIKE ? OR InsuName LIKE ?) ORDER BY HisCode",
                       (p.get("hisType", ""), p.get("hisType", ""), like, like, like))
    rows = [dict({"HisCode": r["HisCode"], "InsuCode": r["InsuCode"]}, **r) for r in rows]
    size, page = int(pg.get("pageSize") or 50), int(pg.get("currentPage") or 1)
    return {"Data": rows[(page - 1) * size: page * size], "TotalCount": len(rows)}
