/*
 * Runs one outpatient mobile-pay insurance settlement, plus its refund, confirmation and
 * hospital-side callback check. The constructor parses the caller's JSON into the patient object
 * MPat and the settlement object MSettl. MobilePaySettlement then gathers HIS patient, diagnosis
 * and fee data, uploads fees through 6201, and writes the insurance, registration and fee rows to
 * the insurance database. It then settles through 6202, stores the settlement and reports the
 * totals to HIS. Each transaction follows the same pattern: a Get… method builds the request body,
 * InvokeHelper sends it, and a set… method copies the reply into MPat, MSettl or the Global
 * patient, so later steps depend on earlier ones having filled those fields. Public steps return 0
 * on success and -1 on failure, with the message or payload in their out string.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.Windows.Forms;

namespace DordaVik.Business
{
    /// <summary>
    /// Holds the state of one mobile-pay visit across several service calls. Because the request
    /// builders and save methods read fields that earlier steps filled, the methods of one instance
    /// must run in the order the public entry points use.
    /// </summary>
    class MobilePay
    {
        /// <summary>
        /// Patient and visit fields for this settlement. The input, the HIS base info, the 6201 and
        /// 6202 replies and the stored registration record each overwrite parts of it. Every
        /// request body and every insert reads from it.
        /// </summary>
        private Patients MPat;
        /// <summary>
        /// Settlement amounts and identifiers. They are filled first from the input, then from the
        /// 6202 reply (unconfirmed) or the 6301 reply (confirmed), and are written out by
        /// saveSettlement and updateSettlement.
        /// </summary>
        public Settlements MSettl;

        /// <summary>
        /// HIS-side service wrapper. It supplies patient base info, diagnoses and fees, and
        /// receives the cancellation notice.
        /// </summary>
        private HisIrisServices hIS = new HisIrisServices();
        /// <summary>
        /// Insurance-database wrapper. It provides the dynamic settlement query, the stored
        /// registration lookup and the conversion of HIS fees to insurance codes.
        /// </summary>
        private MIIrisServices mIS = new MIIrisServices();
        private CenterBusiness cBus = new CenterBusiness();
        /// <summary>
        /// Sends requests to the mobile-pay service, to HIS and to the insurance service. Every
        /// reply is checked by a JsonHelper parse method before use.
        /// </summary>
        private InvokeHelper invoker = new InvokeHelper();


        /// <summary>
        /// Deep copy of the converted fee rows from GetFee. saveToMi later stamps each row with
        /// mdtrt_id and psn_no and inserts it, so GetFee (reached through GetYH6201Inpar) must run
        /// before saveToMi.
        /// </summary>
        private JArray jaFee;
        private string fixmedins_code;
        private string yhappid;
        private string orgId;

        /// <summary>
        /// Also receives a middleSettleFlag entry during cancellation and is then passed to HIS as
        /// the cancel request.
        /// </summary>
        private JObject joParam;//MPI传给后台的入参
        /// <summary>
        /// Supplies payAuthNo, ecToken, medType, feeType, uldLatlnt, deposit and payOrdId to
        /// several request builders, so it must be set before any of them run.
        /// </summary>
        private JObject joInsuAdmObj;//MPI传给后台的插入insu_admdvs对象

        /// <summary>
        /// mi接口类构造函数
        /// </summary>
        /// <param name="inpar"></param>
        /// <param name="errMsg"></param>
        public MobilePay(string inpar, out string errMsg)
        {
            // The constructor never throws. Any parse failure is reported only through errMsg, so
            // the caller must check errMsg before using the object, because the fields may be
            // partly set.
            errMsg = "";
            try
            {
                // Interface ids outside these two pairs leave the Global.inf app id and key values
                // exactly as they were before construction.
                if (Global.inf.interfaceDr == 14 || Global.inf.interfaceDr == 43)
                {
                    //生产
                    Global.inf.appId = "YOUR_APP_ID";
                    Global.inf.AK = "YOUR_ACCESS_KEY";
                    Global.inf.SK = "YOUR_SECRET_KEY";
                    Global.inf.publicKey = "YOUR_PUBLIC_KEY";

                }
                else if (Global.inf.interfaceDr == 13 || Global.inf.interfaceDr == 45)
                {   //测试
                    Global.inf.appId = "YOUR_TEST_APP_ID";
                    Global.inf.AK = "YOUR_TEST_ACCESS_KEY";
                    Global.inf.SK = "QZv/Hx7kprBWToZEgFnXClwDkn8ibSqQgIrA28hizAc=";
                    Global.inf.publicKey = "BLJ3qeM5mP09nlqh+kv+8fZbbuBUZ81QAfefiGsLRUDhSNvIeNpSNxxbbIkokmFiGn5Cl+XhXUUz2eWB8GbyclQ=";
                }
                // Both nodes are read back as text and parsed again as objects. A missing or
                // malformed node ends the constructor through the catch, and the setters below are
                // then skipped.
                JObject joIn = JObject.Parse(inpar);
                this.joParam = JObject.Parse(JsonHelper.getDestValue(joIn, "params[0]"));
                this.joInsuAdmObj = JObject.Parse(JsonHelper.getDestValue(joIn, "insuAdmObj"));
                // The two setters read joParam and joInsuAdmObj, so they must run after both
                // fields are parsed.
                setPatientByInPar();
                setSettlementsByInPar();
            }
            catch (Exception ex)
            {
                errMsg = "MobilePay异常:" + ex.Message;
            }
        }

        /// <summary>
        /// 门诊移动支付
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePaySettlement(out string outPar)
        {
            // Sequence: HIS patient info, then fee upload 6201, then local save, then settlement
            // 6202, then the settlement row, then the report to HIS. Any failing step returns -1
            // at once with its message, and steps already completed are not undone here.
            outPar = "";
            string errMsg;
            string inData;
            try
            {
                // The helper created here is not referenced again in this method.
                DordaVik.Helper.EncryptHelper encryptHelper = new EncryptHelper();

                //查询his病人基础信息
                if (GetPatientInfo(out errMsg) != 0)
                {
                    // GetPatientInfo fills MPat name, birth date, sex and certificate fields from
                    // HIS. On success its built person-query JSON is discarded and only those MPat
                    // fields matter.
                    outPar = errMsg;
                    return -1;
                }

                // GetYH6201Inpar sends Global.pat.insuplc_admdvs as insuplcAdmdvs. This fallback
                // therefore has to come before the 6201 body is built, so the field is never sent
                // empty.
                if (string.IsNullOrEmpty(Global.pat.insuplc_admdvs))
                {
                    Global.pat.insuplc_admdvs = "420101";
                }

                #region 移动支付费用明细上传6201
                // On failure GetYH6201Inpar puts its error text in inData. On success inData holds
                // the unwrapped 6201 body, which is reused below to build 6202.
                if (GetYH6201Inpar(out inData) != 0)
                {
                    outPar = inData;
                    return -1;
                }
                Global.writeLog(inData);
                // On success parseMPRtnValue leaves the reply payload as JSON text in errMsg, and
                // the next line parses that payload.
                JObject joRtn6201 = invoker.invokeMPService("6201", inData);
                if (JsonHelper.parseMPRtnValue(joRtn6201, out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                JObject jo = JObject.Parse(errMsg);
                Global.writeLog(JsonHelper.Compress(jo));
                // The 6201 response supplies payOrdId, payToken, insutype, the insurance area,
                // mdtrtId and psnNo. Everything saved or sent afterwards depends on these values.
                setPatientBy6201Rtn(jo);
                #endregion

                // saveToMi must follow 6201 because the registration and fee rows take mdtrtID,
                // psn_no, payOrdId and payToken from the 6201 reply.
                if (saveToMi(out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }

                #region 移动支付结算6202
                string inData6202;
                // This uses the two-argument overload. It reads chrgBchno and feeType from the top
                // level of the 6201 body, and takes payAuthNo, payOrdId, payToken and mdtrtID from
                // MPat.
                if (GetYH6202Inpar(JObject.Parse(inData), out inData6202) != 0)
                {
                    outPar = inData6202;
                    return -1;
                }
                JObject joRtn6202 = invoker.invokeMPService("6202", inData6202);
                if (JsonHelper.parseMPRtnValue(joRtn6202, out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                jo = JObject.Parse(errMsg);
                Global.writeLog(JsonHelper.Compress(jo));
                // Copies the 6202 amounts into MSettl and the person details into MPat. It also
                // sets MSettl.settlID to the payment order id.
                setSettlementsBy6202Rtn(jo);
                // The row is saved as unconfirmed (0). MobilePayConfirmSettlement later sets 1 and
                // updates the same settlement.
                MSettl.confirmFlag = 0;
                #endregion

                // Must follow setSettlementsBy6202Rtn, because the inserted row is built entirely
                // from MSettl and MPat.
                if (saveSettlement(out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                // The preSetl node of the 6202 reply becomes the settlement info sent to HIS. The
                // parse fails if the node is absent.
                JObject joSetl = JObject.Parse(JsonHelper.getDestValue(jo, "extData.preSetl"));
                // The registration info for HIS comes from MPat values set by 6201 and 6202.
                // mdtrtId is added under two key spellings, mdtrtId and mdtrt_id, with the same
                // value.
                JObject joRegInfo = new JObject();
                #region 插入参数joRegInfo
                {

                    joRegInfo.Add("insutype", MPat.insuType);
                    joRegInfo.Add("psn_no", MPat.psn_no);
                    joRegInfo.Add("insuplc_admdvs", MPat.insuplc_admdvs);
                    joRegInfo.Add("mdtrtId", MPat.mdtrtID);
                    joRegInfo.Add("mdtrt_id", MPat.mdtrtID);
                    // JObject.Add throws on a key that already exists. If preSetl already carries
                    // setl_id, the catch below turns this into -1.
                    joSetl.Add("setl_id", MPat.payOrdId);
                    joRegInfo.Add("mdtrt_cert_type", JsonHelper.getDestValue(joSetl, "mdtrt_cert_type"));
                    joRegInfo.Add("mdtrt_cert_no", JsonHelper.getDestValue(joSetl, "certno"));
                    joRegInfo.Add("med_type", JsonHelper.getDestValue(joSetl, "med_type"));
                }
                #endregion

                // returnMPSettlementInfo first checks that the amounts balance, then posts to HIS.
                // On success errMsg carries the HIS reply with its result node replaced by the
                // totals.
                if (returnMPSettlementInfo(joRegInfo, joSetl, out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                outPar = errMsg;
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception from parsing or service calls ends the whole settlement with -1
                // and only the exception message.
                outPar = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 门诊取消移动支付结算
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePayCancelSettlement(out string outPar)
        {
            // Refund flow: optional card read, then 6203, then local cancellation, then the HIS
            // cancellation, in that order.
            outPar = "";
            string inData;
            string errMsg;
            try
            {
                // The helper created here is not referenced again in this method.
                DordaVik.Helper.EncryptHelper encryptHelper = new EncryptHelper();

                // Any value other than exactly "Y", including an empty string, takes the
                // card-reading path.
                if (MSettl.onlineYBFalg != "Y")//如果是非联网结算--则需要读卡
                {
                    HisMainBusiness His = new HisMainBusiness();
                    if (His.readCard(out outPar) != 0)
                    {
                        // A card-read failure wraps the reader's message in an exception JSON with
                        // code -100.
                        outPar = JsonHelper.setExceptionJson(-100, "读卡失败！", outPar).ToString();
                        return -1;
                    }
                    else
                    {
                        // After a successful read, the ecToken sent by 6203 becomes the
                        // certificate number from the card, not the token from the input.
                        MPat.token = Global.pat.mdtrtcertNO;
                    }
                }


                #region 移动支付退费6203
                // Get6203Inpar looks up the stored settlement by adm_Dr and payOrdId and takes the
                // first row. It also sets MPat.settlID, which cancleSettlement needs.
                if (Get6203Inpar(out inData) != 0)
                {
                    outPar = inData;
                    return -1;
                }

                // The refund request body is sent unwrapped, without a data node.
                JObject joRtn = invoker.invokeMPService("6203", inData);
                if (JsonHelper.parseMPRtnValue(joRtn, out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                // The refund's new settlement id is recorded as new_setl_id; cancleSettlement
                // takes the old id from the MPat.settlID that Get6203Inpar loaded.
                JObject joSetl = JObject.Parse(errMsg);
                // A missing setl_id in the reply is read without a check here, and the resulting
                // value is passed on as the new id.
                string newSettleID = JsonHelper.getDestValue(joSetl, "extData.setlInfo.setl_id");

                #endregion
                // Marks the local settlement as cancelled. It must succeed before HIS is told
                // anything.
                if (cancleSettlement(newSettleID, out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }

                // JObject.Add throws if the input params already contained middleSettleFlag, which
                // would end the refund with -1 after the insurer refund has already succeeded.
                joParam.Add("middleSettleFlag", "");
                // HIS is told last, after both the insurer refund and the local cancellation have
                // succeeded. HIS keeps the mobile-pay settlement under its payment order id.
                Global.pat.settlID = MPat.payOrdId;
                if (hIS.cancleSettlementInfo(joParam, out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                outPar = errMsg;
                return 0;
            }
            catch (Exception ex)
            {
                // The exception is logged as well as returned, because by this point the insurer
                // refund may already have gone through.
                Global.writeLog("MobilePayCancelSettlement:" + ex.Message);
                outPar = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 门诊移动支付确认
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePayConfirmSettlement(out string outPar)
        {
            // Confirmation flow: load the stored registration, query 6301 with its payOrdId and
            // payToken, then update the stored settlement to confirmed.
            outPar = "";
            try
            {
                string errMsg;
                // On success Get6301Inpar leaves the request body, not an error, in errMsg.
                if (Get6301Inpar(out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                JObject joRtn = invoker.invokeMPService("6301", errMsg);
                if (JsonHelper.parseMPRtnValue(joRtn, out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                JObject jo = JObject.Parse(errMsg);
                // The settlement details sit under an upper-case SETLINFO node in the 6301
                // payload.
                JObject joSetlInfo = JObject.Parse(JsonHelper.getDestValue(jo, "extData.SETLINFO"));
                // Replaces MSettl.settlID with the real setl_id from 6301. Before this it held the
                // payment order id.
                setSettlementsBy6301Rtn(joSetlInfo);
                // Confirmed state (1) is written together with the refreshed amounts. The update
                // is keyed through PayOrdID, so it reaches the row stored at settlement time.
                MSettl.confirmFlag = 1;
                if (updateSettlement(out errMsg) != 0)
                {
                    outPar = errMsg;
                    return -1;
                }
                // The success message is a fixed JSON. The 6301 data is kept only in the insurance
                // database.
                outPar = JsonHelper.setExceptionJson(0, "云医保平台", "确认成功！").ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outPar = ex.Message;
                return -1;
            }
        }
        /// <summary>
        /// 门诊移动支付医保回调接口（医院提供）
        /// </summary>
        /// <param name="outPar"></param>
        /// <returns></returns>
        public int MobilePayCallbackSettlement(out string outPar)
        {
            // Answers the insurer's callback. Success means exactly one stored outpatient
            // settlement matches MPat.payOrdId.
            outPar = "";
         
            try
            {
                //医院提供数据给医保系统，根据付款支付订单判断医保系统在医院数据库是否有数据
                {
                    // Both branches return the same shape: data and result hold one object with
                    // success as the string "true" or "false" plus the message, and errorCode is 0
                    // or -1.
                    if(Get6302Result(out string message) != 0)
                    {
                        JObject result = new JObject();
                        JObject data = new JObject();
                        data.Add("success","false");
                        data.Add("message", message);
                        result.Add("data", data);
                        result.Add("errorCode", -1);
                        result.Add("result", data);
                        outPar = result.ToString();
                        return -1;
                    }
                    else
                    {
                        JObject result = new JObject();
                        JObject data = new JObject();
                        data.Add("success", "true");
                        data.Add("message", message);
                        result.Add("data", data);
                        result.Add("errorCode", 0);
                        result.Add("result", data);
                        outPar = result.ToString();
                        return 0;
                    }
                   
                }
            }
            catch (Exception ex)
            {
                outPar = "MobilePayCallbackSettlement:" + ex.Message;
                return -1;
            }
            finally
            {
                // The finally block logs the answer for every path, including the exception path.
                Global.writeLog("MobilePayCallbackSettlement","",outPar);
            }
        }





        /// <summary>
        /// 创建移动支付结算6202入参
        /// </summary>
        /// <param name="joYH6201Inpar">移动支付费用上传6201入参</param>
        /// <param name="joYH6201Rtn">移动支付费用上传6201返回</param>
        /// <param name="outparam">移动支付结算6202入参</param>
        /// <returns></returns>
        public int GetYH6202Inpar(JObject joYH6201Inpar, JObject joYH6201Rtn, out string outparam)
        {
            // Builds a 6202 body wrapped under data. Unlike the two-argument overload, it takes
            // payOrdId, payToken and mdtrtId from a parsed 6201 reply, and chrgBchno and feeType
            // from data.* paths in a wrapped 6201 body.
            outparam = "";
            try
            {
                JObject joData = new JObject();


                joData.Add("payAuthNo", JsonHelper.getDestValue(joInsuAdmObj, "payAuthNo"));
                joData.Add("payOrdId", JsonHelper.getDestValue(joYH6201Rtn, "payOrdId"));
                joData.Add("payToken", JsonHelper.getDestValue(joYH6201Rtn, "payToken"));
                joData.Add("orgCodg", Global.inf.hospitalNO);
                // The timestamp format yields 18 digits: four for the year, two each for month,
                // day, hour, minute and second, and four for fractions of a second. It gives each
                // settlement request a time-based serial.
                joData.Add("orgBizSer", DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                joData.Add("chrgBchno", JsonHelper.getDestValue(joYH6201Inpar, "data.chrgBchno"));
                joData.Add("feeType", JsonHelper.getDestValue(joYH6201Inpar, "data.feeType"));
                joData.Add("mdtrtId", JsonHelper.getDestValue(joYH6201Rtn, "mdtrtId"));
                // deposit is passed through as text from the input admission object.
                joData.Add("deposit", JsonHelper.getDestValue(joInsuAdmObj, "deposit"));
                joData.Add("expContent", "");

                JObject joIn = new JObject();
                joIn.Add("data", joData);

                outparam = joIn.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetYH6202Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                // The built body or the error text is logged whether or not an exception occurred.
                Global.writeLog("GetYH6202Inpar", "", outparam);
            }
        }

        /// <summary>
        /// Builds the 6203 refund body from the stored settlement row. It has the same content as
        /// GetYH6203Inpar and is the variant that MobilePayCancelSettlement calls.
        /// </summary>
        public int Get6203Inpar( out string outparam)
        {
            string errMsg = "";
            outparam = "";
            try
            {
                JObject joData = new JObject();


                //查询his库中交易表
                if (QuerySettleInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joQuery = JObject.Parse(errMsg);
                // Only the first row of the query result is used. If none match, the getDestValue
                // result cannot be parsed and the method returns -1.
                JObject joSettle = JObject.Parse(JsonHelper.getDestValue(joQuery, "result.data[0]"));
                // Stores the old settlement id for cancleSettlement, which sends it as setl_id.
                MPat.settlID = JsonHelper.getDestValue(joSettle, "SettlementID");


                joData.Add("payOrdId", JsonHelper.getDestValue(joSettle, "PayOrdID"));//付款支付订单号
                // The refund serial is the HIS record id from the input, so a repeated refund of
                // the same record reuses the serial.
                joData.Add("appRefdSn", MPat.recordID);
                joData.Add("appRefdTime", DateTime.Now.ToString("yyyyMMddHHmmss"));
                // The refund amounts are copied as stored text from the settlement row, so the
                // refund always covers the full stored amounts.
                joData.Add("totlRefdAmt", JsonHelper.getDestValue(joSettle, "Sumamt"));
                joData.Add("psnAcctRefdAmt", JsonHelper.getDestValue(joSettle, "AccountPaySumamt"));
                joData.Add("fundRefdAmt", JsonHelper.getDestValue(joSettle, "FundPaySumamt"));
                joData.Add("cashRefdAmt", JsonHelper.getDestValue(joSettle, "PersonCashPay"));
                joData.Add("ecToken", MPat.token);
                // HI, compared with ALL in the 6401 builder, is the only difference in content
                // between the two refund bodies.
                joData.Add("refdType", "HI");

                joData.Add("expContent", "");
                joData.Add("payAuthNo", MPat.payAuthNo);


                outparam = joData.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetYH6203Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("GetYH6203Inpar", "", outparam);
            }
        }

        /// <summary>
        /// Succeeds only when the payment order id matches exactly one stored row.
        /// </summary>
        public int Get6302Result(out string outparam)
        {
            string errMsg = "";
            outparam = "";
            try
            {
                //查询his库中交易表
                if (QuerySettleInfoBy6302(out errMsg) != 0)
                {
                     outparam = errMsg;
                    return -1;
                }
                JObject joResult = JObject.Parse(errMsg);
                JArray data = JArray.Parse(JsonHelper.getDestValue(joResult, "result.data"));

                // Example: no row, or two rows with the same PayOrdID, both give -1 with the "not
                // unique" message.
                if (data.Count == 1)
                {
                    outparam = "回调成功！查询正确！";
                    return 0;
                }
                else
                {
                    outparam = "该订单数据不唯一！";
                    return -1;
                }
            }
            catch (Exception ex)
            {
                outparam = "Get6302Result:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("Get6302Result", "", outparam);
            }
        }


        /// <summary>
        ///  查询门诊结算表通过付款支付订单号
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int QuerySettleInfoBy6302(out string errMsg)
        {
            // Queries outpatient settlements (AdmType 3) for this hospital by payment order id
            // only, without the admission filter that QuerySettleInfo adds.
            errMsg = "";
            try
            {
                string sqlStr = "SELECT * FROM BS_MedInsuSettlement WHERE Hospital_Dr=  " + Global.inf.hospitalDr.ToString();
                // escapeSqlValue doubles single quotes. For example, ab'c becomes ab''c inside the
                // quoted literal, and null becomes an empty literal.
                sqlStr += " and AdmType = 3 " + " and PayOrdID= '" + escapeSqlValue(MPat.payOrdId) + "'";
                JObject joData = new JObject();
                joData.Add("sqlStr", sqlStr);
                JObject joRtn = mIS.DynamicQuerySettlInfo(joData);
                if (JsonHelper.parseIrisRtnValue(joRtn, out errMsg) != 0)
                {
                    return -1;
                }
                // On success the whole reply JSON is returned, and callers read result.data from
                // it.
                errMsg = joRtn.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }
        }



        /// <summary>
        /// Reads a card through STA into a two-slot array: slot 0 is a status parsed as an integer
        /// and slot 1 is the text returned either way.
        /// </summary>
        public int ReadEc(out string outParam)
        {
            outParam = "";
            JObject joRetun = new JObject();
            try
            {
                STA sta = new STA();
                object[] objArrOut = new object[2];
                sta.ReadCard(objArrOut);
                // A status slot that is not numeric throws, and the catch turns that into -1.
                if (Int32.Parse(objArrOut[0].ToString()) != 0)
                {
                    outParam = objArrOut[1].ToString();
                    return -1;
                }
                else
                {
                    outParam = objArrOut[1].ToString();
                    return 0;
                }
            }
            catch (Exception E)
            {
                outParam = "异常：" + E.Message;
                return -1;
            }
        }

        #region 初始化病人及医保对象

        /// <summary>
        /// 给病人对象赋值
        /// </summary>
        /// <returns></returns>
        public void setPatientByInPar()
        {
            // int.Parse throws when admID is missing or not numeric, and the constructor then
            // reports it through errMsg.
            MPat.adm_Dr = int.Parse(JsonHelper.getDestValue(joParam, "admID"));
            // The admission id and mdtrtID are mirrored into Global.pat for code that reads the
            // global patient instead of MPat.
            Global.pat.adm_Dr = MPat.adm_Dr;
            MPat.recordID = JsonHelper.getDestValue(joParam, "recordID");
            MPat.billID = JsonHelper.getDestValue(joParam, "billID");
            MPat.medType = JsonHelper.getDestValue(joInsuAdmObj, "medType");
            MPat.certType = JsonHelper.getDestValue(joInsuAdmObj, "mdtrtCertType");
            MPat.token = JsonHelper.getDestValue(joInsuAdmObj, "ecToken");
            MPat.payAuthNo = JsonHelper.getDestValue(joInsuAdmObj, "payAuthNo");
            MPat.uldLatlnt = JsonHelper.getDestValue(joInsuAdmObj, "uldLatlnt");
            // The payOrdId from the input is what the cancel and callback queries search by. In
            // the settlement flow the 6201 reply replaces it.
            MPat.payOrdId = JsonHelper.getDestValue(joInsuAdmObj, "payOrdId");
            MPat.mdtrtID = JsonHelper.getDestValue(joInsuAdmObj, "mdtrt_id");
            Global.pat.mdtrtID = MPat.mdtrtID;
        }

        /// <summary>
        /// 根据电卡给病人对象赋值、
        /// </summary>
        /// <param name="jo"></param>
        /// <returns></returns>
        public void setPatientByEc(JObject jo)
        {
            // Maps an electronic-card reply onto MPat. Certificate type, token, insurance area and
            // authorisation number all come from this reply.
            MPat.name = JsonHelper.getDestValue(jo, "userName");
            MPat.IDNO = JsonHelper.getDestValue(jo, "idNo");
            MPat.certType = JsonHelper.getDestValue(jo, "idType");
            MPat.token = JsonHelper.getDestValue(jo, "ecToken");
            MPat.insuplc_admdvs = JsonHelper.getDestValue(jo, "insuOrg");
            MPat.payAuthNo = JsonHelper.getDestValue(jo, "authNo");
            MPat.gend = JsonHelper.getDestValue(jo, "gender");
            MPat.brdy = JsonHelper.getDestValue(jo, "birthday");
            MPat.naty = JsonHelper.getDestValue(jo, "nationality");
            // Clears any earlier payment order id, so a new order is expected after a card-based
            // start.
            MPat.payOrdId = "";
        }


        /// <summary>
        /// 根据6201给病人对象赋值
        /// </summary>
        /// <param name="jo"></param>
        public void setPatientBy6201Rtn(JObject jo)
        {
            // Top-level keys carry the order and token, while the visit and person numbers are
            // read from extData.
            MPat.payOrdId = JsonHelper.getDestValue(jo, "payOrdId");
            MPat.payToken = JsonHelper.getDestValue(jo, "payToken");
            MPat.insuType = JsonHelper.getDestValue(jo, "insutype");
            MPat.insuplc_admdvs = JsonHelper.getDestValue(jo, "insuplcAdmdvs");
            MPat.mdtrtID = JsonHelper.getDestValue(jo, "extData.mdtrtId");
            MPat.psn_no = JsonHelper.getDestValue(jo, "extData.psnNo");
        }

        /// <summary>
        /// 根据his 基础信息接口返回值，给病人基础对象赋值
        /// </summary>
        /// <param name="jo"></param>
        public void setPatientByHisBaseInfo(JObject jo)
        {
            // All values come from the result node of the HIS base-info reply.
            MPat.name = JsonHelper.getDestValue(jo, "result.patName");
            MPat.brdy = JsonHelper.getDestValue(jo, "result.patBirthdate");
            MPat.gend = JsonHelper.getDestValue(jo, "result.patSex");
            MPat.age = JsonHelper.getDestValue(jo, "result.Age");
            MPat.naty = JsonHelper.getDestValue(jo, "result.naty");

            MPat.certNO = JsonHelper.getDestValue(jo, "result.credNo");
            // The ID number is always the credential number, so later requests that send IDNO send
            // the HIS credential.
            MPat.IDNO = MPat.certNO;
            MPat.certType = JsonHelper.getDestValue(jo, "result.credCode");
        }

        /// <summary>
        /// 根据mpi门诊登记表查询信息给病人对象的数据
        /// </summary>
        /// <param name="jo"></param>
        public void setPatientByMiRegInfo(JObject jo)
        {
            // Restores patient identity and payToken from the stored registration row, so that
            // 6301 can send the token saved at settlement time.
            MPat.name = JsonHelper.getDestValue(jo, "data.PatientName");
            MPat.psn_no = JsonHelper.getDestValue(jo, "data.PersonalNO");
            MPat.certNO = JsonHelper.getDestValue(jo, "data.CertificateNO");
            MPat.IDNO = MPat.certNO;
            MPat.certType = JsonHelper.getDestValue(jo, "data.CertificateType");
            MPat.payToken = JsonHelper.getDestValue(jo, "data.payToken");
            MPat.insuplc_admdvs = JsonHelper.getDestValue(jo, "data.InsuranceAreaCode");
        }

        public void setPatientInsuInfo(JObject jo)
        {
            // Only the first insuinfo entry is used. The three values are mirrored into
            // Global.pat.
            MPat.insuplc_admdvs = JsonHelper.getDestValue(jo, "output.insuinfo[0].insuplc_admdvs");
            MPat.psn_no = JsonHelper.getDestValue(jo, "output.baseinfo.psn_no");
            MPat.insuType = JsonHelper.getDestValue(jo, "output.insuinfo[0].insutype");
            Global.pat.insuplc_admdvs = MPat.insuplc_admdvs;
            Global.pat.psn_no = MPat.psn_no;
            Global.pat.insuType = MPat.insuType;

        }

        public void setPatientByDiagnoseInfo(JObject jo)
        {
            // These values feed saveRegisterInfo, so this must run, through GetYH6201Inpar, before
            // saveToMi.
            MPat.admAttendDoctorNO = JsonHelper.getDestValue(jo, "atddr_no");
            MPat.admDiagCode = JsonHelper.getDestValue(jo, "dscg_maindiag_code");
            MPat.admDiagName = JsonHelper.getDestValue(jo, "dscg_maindiag_name");
            MPat.AdmInDepCode= JsonHelper.getDestValue(jo, "adm_dept_codg");
        }


        public void setSettlementsBy6202Rtn(JObject jo)
        {
            // settlID and payOrdId are both set to the payment order id. The true settlement id
            // only arrives with 6301.
            MSettl.settlID = JsonHelper.getDestValue(jo, "payOrdId");
            MPat.payOrdId = JsonHelper.getDestValue(jo, "payOrdId");
            MSettl.payOrdId = JsonHelper.getDestValue(jo, "payOrdId");
            MSettl.ordStas = JsonHelper.getDestValue(jo, "ordStas");

            // getDecimalFee turns a missing or non-numeric amount into 0, so a partial reply still
            // fills every amount.
            MSettl.sumamt = getDecimalFee(jo, "feeSumamt");
            MSettl.personCashPay = getDecimalFee(jo, "ownPayAmt");
            MSettl.accountPaySumamt = getDecimalFee(jo, "psnAcctPay");
            MSettl.fundPaySumamt = getDecimalFee(jo, "fundPay");
            MSettl.deposit = getDecimalFee(jo, "deposit");

            MSettl.clearingOrgan = JsonHelper.getDestValue(jo, "extData.preSetl.clr_optins");
            MSettl.clearingType = JsonHelper.getDestValue(jo, "extData.preSetl.clr_type");
            MSettl.clearingWay = JsonHelper.getDestValue(jo, "extData.preSetl.clr_way");

            MSettl.civilserviceAllowancePay = getDecimalFee(jo, "extData.preSetl.cvlserv_pay");
            MSettl.ownPayAmount = getDecimalFee(jo, "extData.preSetl.fulamt_ownpay_amt");
            MSettl.overLimitAmountmt = getDecimalFee(jo, "extData.preSetl.overlmt_selfpay");
            MSettl.preSelfPayAmount = getDecimalFee(jo, "extData.preSetl.preselfpay_amt");
            MSettl.inPolicyRangeAmount = getDecimalFee(jo, "extData.preSetl.inscp_scp_amt");
            MSettl.actualPayDeductible = getDecimalFee(jo, "extData.preSetl.act_pay_dedc");
            MSettl.healthInsurancePay = getDecimalFee(jo, "extData.preSetl.hifp_pay");


            MSettl.healthInsuranceRatio = getDecimalFee(jo, "extData.preSetl.pool_prop_selfpay");
            MSettl.enterpriseSupplementPay = getDecimalFee(jo, "extData.preSetl.hifes_pay");
            MSettl.seriousIllnessPay = getDecimalFee(jo, "extData.preSetl.hifmi_pay");
            MSettl.largeExpensesSupplementPay = getDecimalFee(jo, "extData.preSetl.hifob_pay");
            MSettl.medicalAssistPay = getDecimalFee(jo, "extData.preSetl.maf_pay");
            MSettl.hospitalPartAmount = getDecimalFee(jo, "extData.preSetl.hosp_part_amt");

            MSettl.otherPay = getDecimalFee(jo, "extData.preSetl.oth_pay");
            MSettl.personPaySumamt = getDecimalFee(jo, "extData.preSetl.psn_part_amt");

            MSettl.balance = getDecimalFee(jo, "extData.preSetl.balc");
            MSettl.accountMutualAidAmount = getDecimalFee(jo, "extData.preSetl.acct_mulaid_pay");

            MPat.psn_no = JsonHelper.getDestValue(jo, "extData.preSetl.psn_no");
            // msgid is taken from the reply only when no message id is set yet. An existing one is
            // kept, and the registration row saved earlier used whatever value it held then.
            if (Global.curEvt.msgid == "") Global.curEvt.msgid = JsonHelper.getDestValue(jo, "extData.preSetl.medins_setl_id");
            MPat.certType = JsonHelper.getDestValue(jo, "extData.preSetl.psn_cert_type");
            MPat.naty = JsonHelper.getDestValue(jo, "extData.preSetl.naty");
            MPat.age = JsonHelper.getDestValue(jo, "extData.preSetl.age");
            MPat.psn_type = JsonHelper.getDestValue(jo, "extData.preSetl.psn_type");
            // Unlike msgid, the stored medical-institution settlement id is always overwritten.
            MSettl.medinsSetlId = JsonHelper.getDestValue(jo, "extData.preSetl.medins_setl_id");

        }

        
         public void setSettlementsBy6301Rtn(JObject jo)
          {
            // The 6301 SETLINFO keys are flat, not under extData, and setl_id replaces the
            // order-based id held until now.
            MSettl.settlID = JsonHelper.getDestValue(jo, "setl_id");
            MPat.psn_no = JsonHelper.getDestValue(jo, "psn_no");

            MPat.naty = JsonHelper.getDestValue(jo, "naty");
            MPat.age = JsonHelper.getDestValue(jo, "age");
            MPat.gend = JsonHelper.getDestValue(jo, "gend");
            MPat.certNO = JsonHelper.getDestValue(jo, "certno");
            MPat.brdy = JsonHelper.getDestValue(jo, "brdy");
            MPat.insuType = JsonHelper.getDestValue(jo, "insutype");
            MPat.psn_type = JsonHelper.getDestValue(jo, "psn_type");
            // The certificate type from 6301 goes to mdtrtcertType, which updateSettlement sends
            // as MdtrtCertType.
            MPat.mdtrtcertType = JsonHelper.getDestValue(jo, "mdtrt_cert_type");
            MPat.medType = JsonHelper.getDestValue(jo, "med_type");


            MSettl.ordStas = JsonHelper.getDestValue(jo, "ordStas");
            MSettl.sumamt = getDecimalFee(jo, "medfee_sumamt");
            MSettl.personCashPay = getDecimalFee(jo, "psn_cash_pay");
            MSettl.accountPaySumamt = getDecimalFee(jo, "acct_pay");
            MSettl.fundPaySumamt = getDecimalFee(jo, "fund_pay_sumamt");
           

            MSettl.clearingOrgan = JsonHelper.getDestValue(jo, "clr_optins");
            MSettl.clearingType = JsonHelper.getDestValue(jo, "clr_type");
            MSettl.clearingWay = JsonHelper.getDestValue(jo, "clr_way");

            MSettl.civilserviceAllowancePay = getDecimalFee(jo, "cvlserv_pay");
            MSettl.ownPayAmount = getDecimalFee(jo, "fulamt_ownpay_amt");
            MSettl.overLimitAmountmt = getDecimalFee(jo, "overlmt_selfpay");
            MSettl.preSelfPayAmount = getDecimalFee(jo, "preselfpay_amt");
            MSettl.inPolicyRangeAmount = getDecimalFee(jo, "inscp_scp_amt");
            MSettl.actualPayDeductible = getDecimalFee(jo, "act_pay_dedc");
            MSettl.healthInsurancePay = getDecimalFee(jo, "hifp_pay");


            MSettl.healthInsuranceRatio = getDecimalFee(jo, "pool_prop_selfpay");
            MSettl.enterpriseSupplementPay = getDecimalFee(jo, "hifes_pay");
            MSettl.seriousIllnessPay = getDecimalFee(jo, "hifmi_pay");
            MSettl.largeExpensesSupplementPay = getDecimalFee(jo, "hifob_pay");
            MSettl.medicalAssistPay = getDecimalFee(jo, "maf_pay");
            MSettl.hospitalPartAmount = getDecimalFee(jo, "hosp_part_amt");

            MSettl.otherPay = getDecimalFee(jo, "oth_pay");
            MSettl.personPaySumamt = getDecimalFee(jo, "psn_part_amt");

            MSettl.balance = getDecimalFee(jo, "balc");
            MSettl.accountMutualAidAmount = getDecimalFee(jo, "acct_mulaid_pay");



        }

        /// <summary>
        /// 解析MPI入参节点的结算相关信息
        /// </summary>
        public void setSettlementsByInPar()
        {
            // Sets the settlement fields available before any service call. The clearing way comes
            // from the input's psnSetlway.
            MSettl.clearingWay = JsonHelper.getDestValue(joInsuAdmObj, "psnSetlway");
            // Both ids start as the input payOrdId.
            MSettl.settlID = JsonHelper.getDestValue(joInsuAdmObj, "payOrdId");
            MSettl.payOrdId = JsonHelper.getDestValue(joInsuAdmObj, "payOrdId");
        }


        #endregion

        #region 组织6201到6401交易参数

        /// <summary>
        /// 获取患者his及中心系统基础信息
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int GetPatientInfo(out string outparam)
        {
            // Loads HIS base info into MPat and builds a person-query body from it, wrapped under
            // data. In the flow shown only the MPat side effect is used.
            string errMsg = "";
            outparam = "";
            try
            {
                JObject jo = new JObject();
                //查询his库中患者基础信息
                if (hIS.GetHisPatBaseInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }


                setPatientByHisBaseInfo(JObject.Parse(errMsg));
                //设置查询人员信息入参
                jo.Add("mdtrt_cert_type", "02");
                jo.Add("mdtrt_cert_no", MPat.certNO);
                jo.Add("card_sn", "");
                jo.Add("begntime", "");
                jo.Add("psn_cert_type", "01");
                jo.Add("certno", MPat.certNO);
                jo.Add("psn_name", MPat.name);


                JObject joIn = new JObject();
                joIn.Add("data", jo);

                outparam = joIn.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetPatientInfo:" + ex.Message;
                return -1;
            }
            finally
            {
                // The built body or the error text is logged on every path.
                Global.writeLog("GetPatientInfo", "",outparam);
            }
        }

        /// <summary>
        /// 组织6201输入参数
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int GetYH6201Inpar(out string outparam)
        {
            // Builds the 6201 fee-upload body. It loads HIS base info, then diagnoses, then fees,
            // and merges them with the input admission object. GetFee also fills jaFee as a side
            // effect.
            string errMsg = "";
            outparam = "";
            try
            {
                JObject jo = new JObject();
               
                
                    //查询his库中患者基础信息
                    if (hIS.GetHisPatBaseInfo(out errMsg) != 0)
                    {
                        outparam = errMsg;
                        return -1;
                    }


                setPatientByHisBaseInfo(JObject.Parse(errMsg));
                // The result node is kept separately, so the ID, name and ID type sent below come
                // straight from HIS.
                JObject inputHis = JObject.Parse(JsonHelper.getDestValue(JObject.Parse(errMsg), "result"));
                if (getDiagnoses(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joDiagnoses = JObject.Parse(errMsg);

                // The diagnosis list is already in the camel-case form built by getDiagnoses.
                JArray jaDiagnoses = JArray.Parse(JsonHelper.getDestValue(joDiagnoses, "diseinfoList"));
                JObject joInput = JObject.Parse(JsonHelper.getDestValue(joDiagnoses, "mdtrtinfo"));

                // Stores the doctor, diagnosis and department that the registration row needs
                // later.
                setPatientByDiagnoseInfo(joInput);

                if (GetFee(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject fee = JObject.Parse(errMsg);
                // These are the camel-case fee rows built by GetFee, trimmed below to the fields
                // sent to 6201.
                JArray joDetails = JArray.Parse(JsonHelper.getDestValue(fee, "feedetailList"));


                //明细里没有的数据移除掉
                for (int i = 0; i < joDetails.Count; i++)
                {
                    // Each row keeps only the subset sent to 6201. Every removed name is one that
                    // GetFee adds to every row; a name absent from a row would make Property
                    // return null and throw, and the method would return -1.
                    JObject jn = new JObject();
                    jn.Add("act_purc_pric", joDetails[i]["pric"]);
                    jn.Add("sin_dos", joDetails[i]["sinDosDscr"]);
                    jn.Add("medins_list_name", joDetails[i]["medListName"]);
                    ((JObject)joDetails[i]).Property("chrgBchno").Remove();
                    ((JObject)joDetails[i]).Property("diseCodg").Remove();
                    ((JObject)joDetails[i]).Property("rxno").Remove();
                    ((JObject)joDetails[i]).Property("feeOcurTime").Remove();
                    ((JObject)joDetails[i]).Property("sinDosDscr").Remove();
                    ((JObject)joDetails[i]).Property("usedFrquDscr").Remove();
                    ((JObject)joDetails[i]).Property("prdDays").Remove();
                    ((JObject)joDetails[i]).Property("medcWayDscr").Remove();
                    ((JObject)joDetails[i]).Property("acordDeptCodg").Remove();
                    ((JObject)joDetails[i]).Property("acordDeptName").Remove();
                    ((JObject)joDetails[i]).Property("ordersDrCode").Remove();
                    ((JObject)joDetails[i]).Property("ordersDrName").Remove();
                    ((JObject)joDetails[i]).Property("tcmdrugUsedWay").Remove();
                    ((JObject)joDetails[i]).Property("etipFlag").Remove();
                    ((JObject)joDetails[i]).Property("etipHospCode").Remove();
                    ((JObject)joDetails[i]).Property("dscgTkdrugFlag").Remove();
                    ((JObject)joDetails[i]).Property("matnFeeFlag").Remove();
                    ((JObject)joDetails[i]).Property("initFeedetlSn").Remove();
                    ((JObject)joDetails[i]).Property("medType").Remove();
                    ((JObject)joDetails[i]).Property("memo").Remove();
                    ((JObject)joDetails[i]).Property("medListName").Remove();
                    ((JObject)joDetails[i]).Property("medListSpc").Remove();
                    ((JObject)joDetails[i]).Property("combNo").Remove();

                    // medType in each fee row is replaced by the value from the input, and psnNo
                    // ends up as the current MPat.psn_no after the second assignment.
                    joDetails[i]["medType"] = JsonHelper.getDestValue(joInsuAdmObj, "medType");
                    joDetails[i]["psnNo"] = new JObject();
                    joDetails[i]["psnNo"] = MPat.psn_no;
                }

                //6201入参
                jo.Add("orgCodg", Global.inf.hospitalNO);
                jo.Add("medOrgOrd", MPat.recordID);
                // The visit start time becomes the settlement time reported to HIS as
                // gmt_out_create. A begntime that cannot be parsed throws and yields -1.
                MSettl.settlTime = Convert.ToDateTime(JsonHelper.getDestValue(joInput, "begntime"));
                jo.Add("idNo", JsonHelper.getDestValue(inputHis, "credNo"));
                jo.Add("userName", JsonHelper.getDestValue(inputHis, "patName"));
                jo.Add("idType", JsonHelper.getDestValue(inputHis, "credCode"));
                jo.Add("ecToken", JsonHelper.getDestValue(joInsuAdmObj, "ecToken"));
                jo.Add("insuCode", Global.inf.areaCode);
                // This is the global area code, which MobilePaySettlement has already defaulted
                // when it was empty.
                jo.Add("insuplcAdmdvs", Global.pat.insuplc_admdvs);
                jo.Add("iptOtpNo", JsonHelper.getDestValue(joInput, "ipt_no"));
                jo.Add("atddrNo", JsonHelper.getDestValue(joInput, "atddr_no"));
                jo.Add("drName", JsonHelper.getDestValue(joInput, "chfpdr_name"));
                jo.Add("deptCode", JsonHelper.getDestValue(joInput, "adm_dept_codg"));
                jo.Add("deptName", JsonHelper.getDestValue(joInput, "adm_dept_name"));
                jo.Add("caty", "A10");
                jo.Add("mdtrtId", JsonHelper.getDestValue(joInput, "mdtrtId"));
                jo.Add("medType", MPat.medType);
                jo.Add("feeType", JsonHelper.getDestValue(joInsuAdmObj, "feeType"));
                // The total is the sum of the fee rows, formatted to two decimals in GetFee.
                jo.Add("medfeeSumamt", JsonHelper.getDestValue(fee, "medfeeSumamt"));
                jo.Add("chrgBchno", JsonHelper.getDestValue(fee, "chrgBchno"));
                jo.Add("gesoVal", JsonHelper.getDestValue(joInput, "gesoVal"));//胎次值 
                jo.Add("fetts", JsonHelper.getDestValue(joInput, "fetts"));//胎产史
                jo.Add("fetusCnt", JsonHelper.getDestValue(joInput, "fetusCnt"));//胎儿数
                jo.Add("diseinfoList", jaDiagnoses);
                jo.Add("feedetailList", joDetails);
                jo.Add("payAuthNo", JsonHelper.getDestValue(joInsuAdmObj, "payAuthNo"));
                jo.Add("uldLatlnt", JsonHelper.getDestValue(joInsuAdmObj, "uldLatlnt"));
                jo.Add("mdtrtCertType", "02");

                JObject jo1 = new JObject();
                jo1.Add("data", jo);

                // The body is returned without the data wrapper. MobilePaySettlement reads
                // chrgBchno and feeType from its top level when it builds 6202.
                outparam = jo.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetYH6201Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("GetYH6201Inpar","",outparam);
            }
        }

       
        /// <summary>
        /// 创建移动支付结算6202入参
        /// </summary>
        /// <param name="joYH6201Inpar">移动支付费用上传6201入参</param>
        /// <param name="outparam">移动支付结算6202入参</param>
        /// <returns></returns>
        public int GetYH6202Inpar(JObject joYH6201Inpar,out string outparam)
        {
            // Builds the 6202 body that the settlement flow uses. The order, token, authorisation
            // number and visit id come from MPat as set by the input and the 6201 reply.
            outparam = "";
            try
            {

                JObject joData = new JObject();


                joData.Add("payAuthNo", MPat.payAuthNo);
                joData.Add("payOrdId", MPat.payOrdId);
                joData.Add("payToken", MPat.payToken);
                joData.Add("orgCodg", Global.inf.hospitalNO);
                // Same 18-digit time serial format as in the other 6202 builder.
                joData.Add("orgBizSer", System.DateTime.Now.ToString("yyyyMMddHHmmssffff"));
                joData.Add("ecAuthCode", "");
                joData.Add("ecChnlAppId", "");
                joData.Add("ecChnlUserId", "");
                joData.Add("mdtrtId", MPat.mdtrtID);
                // chrgBchno and feeType are read from the top level, which matches the unwrapped
                // body returned by GetYH6201Inpar.
                joData.Add("chrgBchno", JsonHelper.getDestValue(joYH6201Inpar, "chrgBchno"));
                joData.Add("feeType", JsonHelper.getDestValue(joYH6201Inpar, "feeType"));
                joData.Add("expContent", "");

                outparam = joData.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetYH6202Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("GetYH6202Inpar", "",outparam);
            }
        }

        /// <summary>
        /// 组织移动支付退费6203入参
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int GetYH6203Inpar(out string outparam)
        {
            // Builds a 6203 partial (HI) refund body from the first matching stored settlement.
            // Its content is the same as Get6203Inpar.
            string errMsg = "";
            outparam = "";
            try
            {
                JObject joData = new JObject();

                //查询his库中交易表
                if (QuerySettleInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joQuery = JObject.Parse(errMsg);
                JObject joSettle = JObject.Parse(JsonHelper.getDestValue(joQuery, "result.data[0]"));
                // Records the settlement id being refunded for a later cancellation step.
                MPat.settlID = JsonHelper.getDestValue(joSettle, "SettlementID");

                joData.Add("payOrdId", JsonHelper.getDestValue(joSettle, "PayOrdID"));//付款支付订单号
                joData.Add("appRefdSn", MPat.recordID);
                joData.Add("appRefdTime", DateTime.Now.ToString("yyyyMMddHHmmss"));
                joData.Add("totlRefdAmt", JsonHelper.getDestValue(joSettle, "Sumamt"));
                joData.Add("psnAcctRefdAmt", JsonHelper.getDestValue(joSettle, "AccountPaySumamt"));
                joData.Add("fundRefdAmt", JsonHelper.getDestValue(joSettle, "FundPaySumamt"));
                joData.Add("cashRefdAmt", JsonHelper.getDestValue(joSettle, "PersonCashPay"));
                joData.Add("ecToken", MPat.token);
                joData.Add("refdType", "HI");
                joData.Add("expContent", "");
                joData.Add("payAuthNo", MPat.payAuthNo);

                outparam = joData.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetYH6203Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("GetYH6203Inpar", "", outparam);
            }
        }

        /// <summary>
        /// 组织移动支付查询6301入参
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int GetYH6301Inpar(out string outparam)
        {
            // Loads the stored registration with type 4, which is the Type value saveRegisterInfo
            // writes, then sends the order and token restored from it.
            outparam = "";
            try
            {
                if (mIS.queryRegisterInfo(4, out string errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                setPatientByMiRegInfo(JObject.Parse(errMsg));

                JObject joData = new JObject();
                joData.Add("payOrdId", MPat.payOrdId);
                joData.Add("payToken", MPat.payToken);
                joData.Add("orgCodg", Global.inf.hospitalNO);
                joData.Add("idNo", MPat.IDNO);
                joData.Add("userName", MPat.name);
                // The ID type sent is fixed, and the ID number is the stored certificate number.
                joData.Add("idType", "01");
                joData.Add("expContent", "");

                outparam = joData.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "GetYH6301Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("GetYH6301Inpar", "", outparam);
            }
        }

        /// <summary>
        /// 组织移动支付全部退费6401入参
        /// </summary>
        /// <param name="outparam"></param>
        /// <returns></returns>
        public int GetYH6401Inpar(out string outparam)
        {
            // Builds a full-refund body. It differs from the 6203 builders only in refdType ALL,
            // and it does not record MPat.settlID.
            string errMsg = "";
            outparam = "";
            try
            {
                JObject joData = new JObject();

                //查询his库中交易表
                if (QuerySettleInfo(out errMsg) != 0)
                {
                    outparam = errMsg;
                    return -1;
                }
                JObject joQuery = JObject.Parse(errMsg);
                JObject joSettle = JObject.Parse(JsonHelper.getDestValue(joQuery, "result.data[0]"));

                joData.Add("payOrdId", JsonHelper.getDestValue(joSettle, "PayOrdID"));
                joData.Add("appRefdSn", MPat.recordID);
                joData.Add("appRefdTime", DateTime.Now.ToString("yyyyMMddHHmmss"));
                joData.Add("totlRefdAmt", JsonHelper.getDestValue(joSettle, "Sumamt"));
                joData.Add("psnAcctRefdAmt", JsonHelper.getDestValue(joSettle, "AccountPaySumamt"));
                joData.Add("fundRefdAmt", JsonHelper.getDestValue(joSettle, "FundPaySumamt"));
                joData.Add("cashRefdAmt", JsonHelper.getDestValue(joSettle, "PersonCashPay"));
                joData.Add("ecToken", MPat.token);
                // ALL asks for a full refund, where the 6203 builders send HI.
                joData.Add("refdType", "ALL");
                joData.Add("expContent", "");
                joData.Add("payAuthNo", MPat.payAuthNo);

                outparam = joData.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                // The error and log labels name the 6203 builder.
                outparam = "GetYH6203Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("GetYH6203Inpar", "", outparam);
            }
        }


        /// <summary>
        /// Builds the 6301 query body that MobilePayConfirmSettlement uses. It differs from
        /// GetYH6301Inpar only in naming the empty extension field expData.
        /// </summary>
        public int Get6301Inpar(out string outparam)
        {
            outparam = "";
            try
            {
                // Restores MPat identity and payToken from the registration row saved during
                // settlement. Without that row there is no token to send.
                if (mIS.queryRegisterInfo(4, out string errMsg)!=0)
                {
                    outparam = errMsg;
                    return -1;
                }
                setPatientByMiRegInfo(JObject.Parse(errMsg));


                JObject joData = new JObject();
                joData.Add("payOrdId", MPat.payOrdId);
                joData.Add("payToken", MPat.payToken);
                joData.Add("orgCodg", Global.inf.hospitalNO);
                joData.Add("idNo", MPat.IDNO);
                joData.Add("userName", MPat.name);
                joData.Add("idType","01");
                joData.Add("expData", "");

         

                outparam = joData.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outparam = "Get6301Inpar:" + ex.Message;
                return -1;
            }
            finally
            {
                Global.writeLog("Get6301Inpar", "",outparam);
            }
        }
        /// <summary>
        /// 获取病人诊断信息
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int getDiagnoses(out string errMsg)
        {
            // Converts the HIS diagnosis reply into the camel-case list that 6201 expects and
            // passes mdtrtinfo through unchanged.
            errMsg = "";

            try
            {
                string outputHis = "";
                // On failure the HIS output is not copied into errMsg, so the caller receives an
                // empty message.
                if (hIS.getPatDiagnoses(MPat, out outputHis) != 0)
                {
                    return -1;
                }
                JObject joHis = JObject.Parse(outputHis);

                JObject joMdtrtinfo = JObject.Parse(JsonHelper.getDestValue(joHis, "mdtrtinfo"));

                JArray jaDiagnoses = JArray.Parse(JsonHelper.getDestValue(joHis, "diseinfo"));
                JArray newJaDiagnoses = new JArray();

                // Example: diag_code becomes diagCode and diag_srt_no becomes diagSrtNo. Every
                // entry is marked valid with valiFlag "1", and an empty diseinfo gives an empty
                // list.
                for (int i = 0; i < jaDiagnoses.Count; i++)
                {
                    JObject diag = new JObject();

                    diag.Add("diagType", jaDiagnoses[i]["diag_type"]);//诊断类别
                    diag.Add("diagSrtNo", jaDiagnoses[i]["diag_srt_no"]);//诊断排序号
                    diag.Add("diagCode", jaDiagnoses[i]["diag_code"]);//诊断代码
                    diag.Add("diagName", jaDiagnoses[i]["diag_name"]);//诊断名称
                    diag.Add("diagDept", jaDiagnoses[i]["diag_dept"]);//诊断科室
                    diag.Add("diseDorNo", jaDiagnoses[i]["dise_dor_no"]);//填报医生编码
                    diag.Add("diseDorName", jaDiagnoses[i]["dise_dor_name"]);//填报医生姓名
                    diag.Add("diagTime", jaDiagnoses[i]["diag_time"]);//诊断时间
                    diag.Add("valiFlag", "1");//有效标志

                    newJaDiagnoses.Add(diag);
                }

                JObject joOut = new JObject();
                joOut.Add("diseinfoList", newJaDiagnoses);
                joOut.Add("mdtrtinfo", joMdtrtinfo);

                errMsg = joOut.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "getDiagnoses:" + ex.Message;
                return -1;
            }
        }

        #endregion
       
        /// <summary>
        /// Fetches HIS fees, converts them to insurance codes, and builds both jaFee (kept for the
        /// local insert) and the camel-case list returned for 6201.
        /// </summary>
        private int GetFee(out string outparam)
        {
            string outputHis = "";
            string chrgBchno = "";
            JObject joData = new JObject();
            JArray jaData = new JArray();
            try
            {
                if (hIS.getHisFee(MPat, out outputHis) != 0)
                {
                    outparam = outputHis;
                    return -1;
                }
                JObject outHis = JObject.Parse(outputHis);
                // On failure the conversion's own out text is the error returned.
                if (mIS.convertHisFeeWithInsuCodeOfMobilePay(MPat, outHis, out outparam) != 0)
                {
                    return -1;
                }
                JArray ja1 = JArray.Parse(JsonHelper.getDestValue(JObject.Parse(outparam), "data"));
                // The deep copy keeps jaFee independent of ja1, so saveToMi can stamp jaFee rows
                // without touching the source rows.
                jaFee = (JArray)ja1.DeepClone();

                decimal sumfee = new decimal();
                sumfee = 0;
                for (int i = 0; i < ja1.Count; i++)
                {
                    // cnt, pric and det_item_fee_sumamt must be present and numeric in every row,
                    // otherwise decimal.Parse throws and the method returns -1.
                    decimal cnt = decimal.Parse(ja1[i]["cnt"].ToString());
                    decimal pric = decimal.Parse(ja1[i]["pric"].ToString());
                    decimal jeAmt = decimal.Parse(ja1[i]["det_item_fee_sumamt"].ToString());
                    // The total is the sum of the row amounts, not cnt times price. For example,
                    // rows of 12.50 and 3.456 give 15.956, which is written as 15.96.
                    sumfee = sumfee + jeAmt;
                    JObject feeDetail = new JObject();
                    feeDetail.Add("feedetlSn", ja1[i]["feedetl_sn"]);
                    feeDetail.Add("mdtrtId", ja1[i]["mdtrt_id"]);
                    // With several rows, the batch number of the last row wins. An empty fee list
                    // gives an empty batch number and a total of 0.00.
                    chrgBchno = ja1[i]["chrg_bchno"].ToString();
                    feeDetail.Add("chrgBchno", ja1[i]["chrg_bchno"]);
                    feeDetail.Add("diseCodg", "");
                    feeDetail.Add("rxno", ja1[i]["rxno"]);
                    feeDetail.Add("rxCircFlag", ja1[i]["rx_circ_flag"]);
                    feeDetail.Add("feeOcurTime", ja1[i]["fee_ocur_time"]);
                    feeDetail.Add("medListCodg", ja1[i]["med_list_codg"]);
                    feeDetail.Add("medinsListCodg", ja1[i]["medins_list_codg"]);
                    // Fixed formats: the amount uses two decimals, the count four (2 becomes
                    // 2.0000), and the price six.
                    feeDetail.Add("detItemFeeSumamt", jeAmt.ToString("#0.00"));
                    feeDetail.Add("cnt", cnt.ToString("#0.0000"));
                    feeDetail.Add("pric", pric.ToString("#0.000000"));
                    feeDetail.Add("sinDosDscr", ja1[i]["sin_dos_dscr"]);
                    feeDetail.Add("usedFrquDscr", ja1[i]["used_frqu_dscr"]);
                    feeDetail.Add("prdDays", ja1[i]["prd_days"]);
                    feeDetail.Add("medcWayDscr", ja1[i]["medc_way_dscr"]);
                    feeDetail.Add("bilgDeptCodg", ja1[i]["bilg_dept_codg"]);
                    feeDetail.Add("bilgDeptName", ja1[i]["bilg_dept_name"]);
                    feeDetail.Add("bilgDrCodg", ja1[i]["bilg_dr_codg"]);
                    feeDetail.Add("bilgDrName", ja1[i]["bilg_dr_name"]);
                    feeDetail.Add("acordDeptCodg", ja1[i]["acord_dept_codg"]);
                    feeDetail.Add("acordDeptName", ja1[i]["acord_dept_name"]);
                    feeDetail.Add("ordersDrCode", ja1[i]["orders_dr_code"]);
                    feeDetail.Add("ordersDrName", ja1[i]["orders_dr_name"]);
                    feeDetail.Add("hospApprFlag", ja1[i]["hosp_appr_flag"]);
                    feeDetail.Add("tcmdrugUsedWay", ja1[i]["tcmdrug_used_way"]);
                    feeDetail.Add("etipFlag", ja1[i]["etip_flag"]);
                    feeDetail.Add("etipHospCode", ja1[i]["etip_hosp_code"]);
                    feeDetail.Add("dscgTkdrugFlag", ja1[i]["dscg_tkdrug_flag"]);
                    feeDetail.Add("matnFeeFlag", ja1[i]["matn_fee_flag"]);
                    feeDetail.Add("initFeedetlSn", ja1[i]["init_feedetl_sn"]);
                    feeDetail.Add("drordNo", ja1[i]["drord_no"]);
                    feeDetail.Add("medType", ja1[i]["med_type"]);
                    feeDetail.Add("memo", "");
                    feeDetail.Add("medListName", ja1[i]["medins_list_name"]);
                    feeDetail.Add("medListSpc", ja1[i]["med_list_spc"]);
                    feeDetail.Add("combNo", ja1[i]["comb_no"]);

                    jaData.Add(feeDetail);
                }

                joData.Add("medfeeSumamt", sumfee.ToString("#0.00"));
                joData.Add("chrgBchno", chrgBchno);
                joData.Add("feedetailList", jaData);

                outparam = joData.ToString();


                return 0;
            }
            catch (Exception ex)
            {   
                outparam = "获取费用异常：" + ex.Message;
                
                // joData is logged as it stood when the exception happened, usually still empty.
                Global.writeLog("GetFee", joData.ToString(), "获取费用异常：" + ex.Message);
                return -1;
            }
        }




        /// <summary>
        /// 汇总医保结算结果数据，返回给his插入医保结算信息表
        /// </summary>
        /// <param name="jo"></param>
        /// <param name="joSumFee"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public int sumInsuRtnSettlInfo(JObject jo, out JObject joSumFee, out string errMsg)
        {
            // Reads all five figures from MSettl and checks that the total equals fund + account +
            // cash + hospital part.
            joSumFee = new JObject();
            errMsg = "";
            try
            {
                decimal fundPaySumamt = new decimal();//统筹基金支付
                decimal accountPaySumamt = new decimal();//个账支付
                decimal personCashPay = new decimal();//现金支付
                decimal hospitalPartAmount = new decimal();//医院负担部分
                decimal sumamt = new decimal();//费用总额
                fundPaySumamt = MSettl.fundPaySumamt;
                accountPaySumamt = MSettl.accountPaySumamt;
                personCashPay = MSettl.personCashPay;
                hospitalPartAmount = MSettl.hospitalPartAmount;
                sumamt = MSettl.sumamt;

                joSumFee.Add("sumamt", sumamt);//费用总额
                joSumFee.Add("ybAmt", fundPaySumamt);//社保支付
                joSumFee.Add("psnAcctAmt", accountPaySumamt);//个账支付
                joSumFee.Add("hospAmt", hospitalPartAmount);//记账支付
                joSumFee.Add("psnCashAmt", personCashPay);//现金支付

                // Example: total 100 with fund 60, account 20, cash 20 and hospital 0 passes.
                // Total 100 against parts summing to 99.99 fails, and the message lists each part.
                if (sumamt != fundPaySumamt + accountPaySumamt + personCashPay + hospitalPartAmount)
                {
                    errMsg = "ybAmt(" + fundPaySumamt.ToString() + ")+psnAcctAmt(" + accountPaySumamt.ToString() + ")+psnCashAmt(" + personCashPay.ToString() + ")+hospAmt(" + hospitalPartAmount.ToString() + ")!=medFee(" + sumamt.ToString() + ")";
                    return -1;
                }

                return 0;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                // An exception returns 1, not -1. Callers test for non-zero, so it still counts as
                // failure.
                return 1;
            }
        }


        /// <summary>
        /// Reads an amount by path. An empty value gives 0, and an unparsable value is logged and
        /// also gives 0, so callers never see an exception.
        /// </summary>
        private decimal getDecimalFee(JObject jo, string path)
        {
            try
            {
                string tmp = JsonHelper.getDestValue(jo, path);
                if (tmp == "") { return decimal.Zero; }
                return decimal.Parse(tmp);
            }
            catch (Exception ex)
            {
                Global.writeLog("getFee异常：" + ex.Message);
                return decimal.Zero;
            }
        }

        /// <summary>
        /// 将结算结果返回给his
        /// </summary>
        /// <param name="joReg">门诊登记信息jsonobj</param>
        /// <param name="joSettl">云医保结算信息jsonobj</param>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int returnMPSettlementInfo(JObject joReg, JObject joSettl, out string outParam)
        {
            // Checks that the amounts balance, then posts settlement, registration and HIS
            // identifiers to HIS under code 05110018. On success it returns the HIS reply with
            // result replaced by the totals and order details.
            try
            {
                string errMsg;
                JObject joSumfee = new JObject();

                if (sumInsuRtnSettlInfo(joSettl, out joSumfee, out errMsg) != 0)
                {
                    outParam = "返回结算结果给HIS失败，请联系管理员！" + errMsg;
                    return -1;
                }
                // The dynamic JObject turns each property assignment below into a JSON property of
                // the request.
                dynamic joIn = new JObject();

                joIn.settleInfo = joSettl;
                joIn.updateUserID = Global.user.ID;
                joIn.regInfo = joReg;
                joIn.middleSettleFlag = "";
                joIn.interfaceDr = Global.inf.interfaceDr;

                dynamic joHisInfo = new JObject();
                joHisInfo.admID = MPat.adm_Dr;
                joHisInfo.billID = MPat.billID;
                joHisInfo.recordID = MPat.recordID;
                joIn.hisInfo = joHisInfo;
                joIn.psn_type = MPat.psn_type;
                // mobilePayFlag Y and the visit id in mdtrtinfo accompany the settlement data sent
                // to HIS.
                joIn.mobilePayFlag = "Y";
                joIn.sumFeeObj = joSumfee;
                joIn.mdtrtinfo = MPat.mdtrtID;

                JObject joJsonOut = invoker.invokeHISService(JsonHelper.setIrisInpar("05110018", joIn).ToString(), "返回移动支付结算结果给HIS");
                if (JsonHelper.parseIrisRtnValue(joJsonOut, out errMsg) != 0)
                {
                    outParam = "返回移动支付结算结果给HIS失败，请联系管理员！" + errMsg;
                    return -1;
                }

                // These keys are added after the HIS call, so they appear only in the result
                // returned to the caller, not in the HIS request.
                joSumfee.Add("payAuthNo", MPat.payAuthNo);
                joSumfee.Add("payOrdId", MPat.payOrdId);
                joSumfee.Add("setlLatlnt", MPat.uldLatlnt);
                joSumfee.Add("org_no", Global.inf.hospitalNO);
                joSumfee.Add("medOrgOrd", MPat.recordID);
                joSumfee.Add("mdtrtId", MPat.mdtrtID);
                // settlTime is the visit start time parsed while building 6201.
                joSumfee.Add("gmt_out_create", MSettl.settlTime.ToString("yyyy-MM-dd HH:mm:ss"));


                joJsonOut["result"] = joSumfee;
                outParam= joJsonOut.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "返回移动支付结算结果给HIS出现异常：！" + ex.Message;
                return -1;
            }
        }

        #region 插入IRIS相关

        /// <summary>
        /// Finds this admission's outpatient settlement by admission id and payment order id. The
        /// refund builders read the first returned row.
        /// </summary>
        public int QuerySettleInfo (out string errMsg) 
        {
            errMsg = "";
            try
            {
                string sqlStr = "SELECT * FROM BS_MedInsuSettlement WHERE Hospital_Dr=  " + Global.inf.hospitalDr.ToString();
                sqlStr += " and AdmType = 3 " + " and Adm_Dr= " + MPat.adm_Dr.ToString() + " and PayOrdID= '" + escapeSqlValue(MPat.payOrdId) + "'";
                JObject joData = new JObject();
                joData.Add("sqlStr", sqlStr);
                JObject joRtn = mIS.DynamicQuerySettlInfo(joData);
                if (JsonHelper.parseIrisRtnValue(joRtn,out errMsg)!=0)
                {
                    return -1;
                }
                errMsg = joRtn.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string escapeSqlValue(string value)
        {
            // Returns an empty string for null, and doubles every single quote so the value stays
            // inside a quoted SQL literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 插入患者该次就诊参保信息
        /// </summary>
        /// <returns></returns>
        private int insertPatCurInsuInfo(out string outParam)
        {
            // Writes the visit's insurance details through service code 09010070. The local
            // joParam hides the field of the same name, so the input params stay untouched.
            JObject joRetun = new JObject();
            string errMsg = "";
            try
            {

                JObject joParam = new JObject();
                joParam.Add("HospitalDr", Global.inf.hospitalDr);
                joParam.Add("InterfaceDr", Global.inf.interfaceDr);
                joParam.Add("AdmID", MPat.adm_Dr);
                joParam.Add("PatientName", MPat.name);
                // PersonalNO receives the certificate number, not psn_no.
                joParam.Add("PersonalNO", MPat.certNO);
                joParam.Add("MdtrtID", MPat.mdtrtID);
                joParam.Add("PsnCertType", "");
                joParam.Add("PsnCertNO", MPat.certNO);
                joParam.Add("Gend", MPat.gend);
                joParam.Add("Naty", "");
                joParam.Add("Brdy", MPat.brdy);
                joParam.Add("Age", MPat.age);
                joParam.Add("Balc", MPat.balc);
                joParam.Add("Insutype", MPat.insuType);
                joParam.Add("PsnType", MPat.psn_type);
                joParam.Add("PsnInsuStas", "");
                joParam.Add("PsnInsuDate", "");
                joParam.Add("PausInsuDate", "");
                joParam.Add("Cvlservflag", "");
                joParam.Add("insuplcAdmdvs", MPat.insuplc_admdvs);
                joParam.Add("EmpName", MPat.emp_name);
                joParam.Add("PsnIdettype", "");
                joParam.Add("PsnTypeLv", "");
                joParam.Add("IdetBegntime", "");
                joParam.Add("IdetEndtime", "");
                // A null or empty user id is replaced with "0" in Global.user itself, so every
                // later save in the process also sends "0".
                if (Global.user.ID==null||Global.user.ID == "") Global.user.ID = "0";
                joParam.Add("updateUserID", Global.user.ID);
                string sql = "09010070";
                string inpar = JsonHelper.setIrisInpar(sql, joParam).ToString();
                joRetun = invoker.invokeInsuService(inpar, "插入患者该次就诊参保信息");
                if (JsonHelper.parseIrisRtnValue(joRetun, out errMsg) != 0)
                { outParam = errMsg; return -1; }
                outParam = joRetun.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "医保平台插入患者该次就诊参保信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 保存门诊登记信息
        /// </summary>
        /// <returns></returns>
        private int saveRegisterInfo(out string outParam)
        {
            // Saves the registration row with code 09010044, including payOrdId and payToken,
            // which the 6301 builders read back later.
            JObject joRetun = new JObject();
            string errMsg = "";
            try
            {
               
                JObject joParam = new JObject();
                joParam.Add("HospitalDr", Global.inf.hospitalDr);
                joParam.Add("InterfaceDr", Global.inf.interfaceDr);
                joParam.Add("AdmDr", MPat.adm_Dr);
                joParam.Add("PatientName", MPat.name);
                joParam.Add("PersonalNO", MPat.certNO);
                joParam.Add("InsuRegID", MPat.mdtrtID);
                joParam.Add("RegDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joParam.Add("InsuType", MPat.insuType);
                joParam.Add("CertificateType", MPat.certType);
                joParam.Add("CertificateNO", MPat.certNO);
                joParam.Add("MedicalType", MPat.medType);
                joParam.Add("AttendDoctorNO", MPat.admAttendDoctorNO);
                joParam.Add("ChiefPhyDocName", "");
                joParam.Add("AdmInDiagDesc", "");
                joParam.Add("AdmInDepCode", MPat.AdmInDepCode);
                joParam.Add("AdmInDepName", "");
                joParam.Add("AdmBed", "");
                joParam.Add("MainDiagCode", MPat.admDiagCode);
                joParam.Add("MainDiagName", MPat.admDiagName);
                joParam.Add("MainConditionDesc", "");
                joParam.Add("DiseasecCode", "");
                joParam.Add("DiseasecName", "");
                joParam.Add("OperationCode", "");
                joParam.Add("OperationName", "");
                joParam.Add("DiseasecTypeCode", "");
                joParam.Add("InsuranceAreaCode", MPat.insuplc_admdvs);
                joParam.Add("TreatmentAreaCode", Global.inf.areaCode);
                joParam.Add("payOrdId", MPat.payOrdId);
                joParam.Add("payToken", MPat.payToken);
                joParam.Add("RegState", "1");
                joParam.Add("ValidFlag", "1");
                // Type 4 is the value the 6301 builders pass to queryRegisterInfo when they look
                // this row up.
                joParam.Add("Type", "4");
                joParam.Add("updateUserID", Global.user.ID);
                // The msgid here is the value held before 6202 runs, because saveToMi runs earlier
                // than setSettlementsBy6202Rtn.
                joParam.Add("msgid", Global.curEvt.msgid);
                joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                string sql = "09010044";
                string inpar = JsonHelper.setIrisInpar(sql, joParam).ToString();
                joRetun = invoker.invokeInsuService(inpar, "新增门诊登记信息");
                if (JsonHelper.parseIrisRtnValue(joRetun, out errMsg) != 0)
                { outParam = joRetun.ToString(); return -1; }
                outParam = joRetun.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "保存门诊登记信息异常：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// 插入结算信息
        /// </summary>
        /// <param name="outParam"></param>
        /// <returns></returns>
        public int saveSettlement(out string outParam)
        {
            // Inserts the settlement row with code 09010051 from MSettl and MPat. On success
            // outParam is the request that was sent, not the service reply.
            JObject joRetun = new JObject();
            string errMsg = "";
            try
            {
                JObject joParam = new JObject();
                joParam.Add("HospitalDr", Global.inf.hospitalDr);
                joParam.Add("admID", MPat.adm_Dr);
                joParam.Add("mdtrt_id", MPat.mdtrtID);
                joParam.Add("setl_id", MSettl.settlID);
                joParam.Add("pay_ord_id", MSettl.payOrdId);
                joParam.Add("psn_no", MPat.psn_no);
                joParam.Add("psn_name", MPat.name);
                joParam.Add("mdtrt_cert_type", MPat.certType);
                joParam.Add("certno", MPat.certNO);
                joParam.Add("gend", MPat.gend);
                joParam.Add("naty", MPat.naty);
                joParam.Add("brdy", MPat.brdy);
                joParam.Add("age", MPat.age);
                joParam.Add("insutype", MPat.insuType);
                joParam.Add("psn_type", MPat.psn_type);
                joParam.Add("cvlserv_flag", "");
                // The settlement time stored is the moment of insertion, while HIS receives the
                // visit start time.
                joParam.Add("setl_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joParam.Add("med_type", MPat.medType);
                joParam.Add("medfee_sumamt", MSettl.sumamt);
                joParam.Add("fulamt_ownpay_amt", MSettl.ownPayAmount);
                joParam.Add("overlmt_selfpay", MSettl.overLimitAmountmt);
                joParam.Add("preselfpay_amt", MSettl.preSelfPayAmount);
                joParam.Add("inscp_scp_amt", MSettl.inPolicyRangeAmount);
                joParam.Add("act_pay_dedc", MSettl.actualPayDeductible);
                joParam.Add("hifp_pay", MSettl.healthInsurancePay);
                joParam.Add("pool_prop_selfpay", MSettl.healthInsuranceRatio);
                joParam.Add("cvlserv_pay", MSettl.civilserviceAllowancePay);
                joParam.Add("hifes_pay", MSettl.enterpriseSupplementPay);
                joParam.Add("hifmi_pay", MSettl.seriousIllnessPay);
                joParam.Add("hifob_pay", MSettl.largeExpensesSupplementPay);
                joParam.Add("maf_pay", MSettl.medicalAssistPay);
                joParam.Add("hosp_part_amt", MSettl.hospitalPartAmount);
                joParam.Add("oth_pay", MSettl.otherPay);
                joParam.Add("fund_pay_sumamt", MSettl.fundPaySumamt);
                joParam.Add("psn_part_amt", MSettl.personPaySumamt);
                joParam.Add("acct_pay", MSettl.accountPaySumamt);
                joParam.Add("psn_cash_pay", MSettl.personCashPay);
                joParam.Add("balc", MSettl.balance);
                joParam.Add("acct_mulaid_pay", "");
                joParam.Add("medins_setl_id", MSettl.medinsSetlId);
                joParam.Add("clr_optins", MSettl.clearingOrgan);
                joParam.Add("clr_way", MSettl.clearingWay);
                joParam.Add("clr_type", MSettl.clearingType);
                joParam.Add("ValidFlag", 1);
                joParam.Add("BillType", 1);//移动支付结算
                joParam.Add("msgid", Global.curEvt.msgid);
                joParam.Add("admType", "3");
                joParam.Add("billID", MPat.billID);
                joParam.Add("recordID", MPat.recordID);
                joParam.Add("interfaceDr", Global.inf.interfaceDr);
                joParam.Add("insuplc_admdvs", MPat.insuplc_admdvs);
                joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joParam.Add("HospitalizationsDays", MSettl.hospitalizationsDays);
                joParam.Add("HospitalizationsTimes", MSettl.hospitalizationsTimes);
                joParam.Add("HISAdmTime", MSettl.hisAdmTime);
                joParam.Add("HISDischargeTime", MSettl.hisDischargeTime);
                joParam.Add("updateUserID", Global.user.ID);
                // Stores 0 in the settlement flow. The confirmed value is written later by
                // updateSettlement.
                joParam.Add("ConfirmFlag", MSettl.confirmFlag);
                string sql = "09010051";
                string inpar = JsonHelper.setIrisInpar(sql, joParam).ToString();
                joRetun = invoker.invokeInsuService(inpar, "插入结算信息");
                if (JsonHelper.parseIrisRtnValue(joRetun, out errMsg) != 0)
                { outParam = errMsg; return -1; }
                outParam = joParam.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "插入结算信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Rewrites the stored settlement with code 09010089 after confirmation. PayOrdID
        /// identifies the row, and SettlementID now holds the setl_id from 6301.
        /// </summary>
        public int updateSettlement(out string outParam)
        {
            JObject joRetun = new JObject();
            string errMsg = "";
            try
            {
                JObject joParam = new JObject();
                joParam.Add("HospitalDr", Global.inf.hospitalDr);
                joParam.Add("AdmDr", MPat.adm_Dr);
                joParam.Add("MdtrtID", MPat.mdtrtID);
                joParam.Add("SettlementID", MSettl.settlID);
                joParam.Add("PayOrdID", MSettl.payOrdId);
                joParam.Add("PersonnelNO", MPat.psn_no);
                joParam.Add("PatientName", MPat.name);
                joParam.Add("CertificateNO", MPat.certNO);
                joParam.Add("Gender", MPat.gend);
                joParam.Add("Nation", MPat.naty);
                joParam.Add("BirthDay", MPat.brdy);
                joParam.Add("Age", MPat.age);
                joParam.Add("InsuranceType", MPat.insuType);
                joParam.Add("PersonType", MPat.psn_type);
                joParam.Add("CivilserviceFlag", "");
                joParam.Add("SettlementDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joParam.Add("MdtrtCertType", MPat.mdtrtcertType);
                joParam.Add("MedicalType", MPat.medType);
                joParam.Add("Sumamt", MSettl.sumamt);
                joParam.Add("OwnPayAmount", MSettl.ownPayAmount);
                joParam.Add("OverLimitAmount", MSettl.overLimitAmountmt);
                joParam.Add("PreSelfPayAmount", MSettl.preSelfPayAmount);
                joParam.Add("InPolicyRangeAmount", MSettl.inPolicyRangeAmount);
                joParam.Add("ActualPayDeductible", MSettl.actualPayDeductible);
                joParam.Add("HealthInsurancePay", MSettl.healthInsurancePay);
                joParam.Add("HealthInsuranceRatio", MSettl.healthInsuranceRatio);
                joParam.Add("CivilserviceAllowancePay", MSettl.civilserviceAllowancePay);
                joParam.Add("EnterpriseSupplementPay", MSettl.enterpriseSupplementPay);
                joParam.Add("SeriousIllnessPay", MSettl.seriousIllnessPay);
                joParam.Add("LargeExpensesSupplementPay", MSettl.largeExpensesSupplementPay);
                joParam.Add("MedicalAssistPay", MSettl.medicalAssistPay);
                joParam.Add("HospitalPartAmount", MSettl.hospitalPartAmount);
                joParam.Add("OtherPay", MSettl.otherPay);
                joParam.Add("FundPaySumamt", MSettl.fundPaySumamt);
                joParam.Add("PersonPaySumamt", MSettl.personPaySumamt);
                joParam.Add("AccountPaySumamt", MSettl.accountPaySumamt);
                joParam.Add("PersonCashPay", MSettl.personCashPay);
                joParam.Add("Balance", MSettl.balance);
                joParam.Add("AccountMutualAidAmount", "");
                joParam.Add("OrganSettlementID", "");
                joParam.Add("ClearingOrgan", MSettl.clearingOrgan);
                joParam.Add("ClearingWay", MSettl.clearingWay);
                joParam.Add("ClearingType", MSettl.clearingType);
                joParam.Add("ValidFlag", 1);
                // BillType 1 matches the value written by saveSettlement for the same settlement.
                joParam.Add("BillType", 1);
                joParam.Add("ConfirmFlag", MSettl.confirmFlag);
                joParam.Add("MSGID", Global.curEvt.msgid);
                joParam.Add("AdmType", "3");
                joParam.Add("BillID", MPat.billID);
                joParam.Add("RecordID", MPat.recordID);
                joParam.Add("InterfaceDr", Global.inf.interfaceDr);
                joParam.Add("InsuranceAreaCode", MPat.insuplc_admdvs);
                joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                joParam.Add("HospitalizationsDays", MSettl.hospitalizationsDays);
                joParam.Add("HospitalizationsTimes", MSettl.hospitalizationsTimes);
                joParam.Add("HISAdmTime", MSettl.hisAdmTime);
                joParam.Add("HISDischargeTime", MSettl.hisDischargeTime);
                joParam.Add("updateUserID", Global.user.ID);
                string sql = "09010089";
                string inpar = JsonHelper.setIrisInpar(sql, joParam).ToString();
                joRetun = invoker.invokeInsuService(inpar, "通过订单号更新结算信息");
                if (JsonHelper.parseIrisRtnValue(joRetun, out errMsg) != 0)
                { outParam = errMsg; return -1; }
                // As in saveSettlement, success returns the request that was sent.
                outParam = joParam.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "插入结算信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Records the cancellation with code 09010052. setl_id is the refunded settlement, and
        /// new_setl_id is the id returned by the refund.
        /// </summary>
        public int cancleSettlement(string newSettlID, out string outParam)
        {
            JObject joRetun = new JObject();
            string errMsg = "";
            try
            {
                JObject joParam = new JObject();
                joParam.Add("HospitalDr", Global.inf.hospitalDr);
                joParam.Add("InterfaceDr", Global.inf.interfaceDr);
                joParam.Add("admID", MPat.adm_Dr);
                joParam.Add("mdtrt_id", MPat.mdtrtID);
                joParam.Add("setl_id", MPat.settlID);
                joParam.Add("new_setl_id", newSettlID);
                joParam.Add("updateUserID", Global.user.ID);
                joParam.Add("msgid", Global.curEvt.msgid);
                joParam.Add("OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                string sql = "09010052";
                string inpar = JsonHelper.setIrisInpar(sql, joParam).ToString();
                joRetun = invoker.invokeInsuService(inpar, "取消结算信息");
                if (JsonHelper.parseIrisRtnValue(joRetun, out errMsg) != 0)
                { outParam = errMsg; return -1; }
                // Success returns a fixed message JSON, not the service reply.
                outParam = JsonHelper.setExceptionJson(0,"云医保平台","取消结算成功").ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "取消结算信息：" + ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// Inserts fee rows with code 09010046. The code and visit keys are set directly on the
        /// request object, and the rows go under params.
        /// </summary>
        public int insertFee(JArray jaTmp, out string outParam)
        {
            try
            {
                outParam = "";
                string errMsg;
                dynamic joFee = new JObject();
                joFee.code = "09010046";
                joFee.HospitalDr = Global.inf.hospitalDr;
                joFee.admID = MPat.adm_Dr;
                joFee.mdtrt_id = MPat.mdtrtID;
                joFee.updateUserID = Global.user.ID;
                joFee.Add("params", jaTmp);
                JObject joJsonOut = invoker.invokeInsuService(joFee.ToString(), "插入2301明细");
                if (JsonHelper.parseIrisRtnValue(joJsonOut, out errMsg) != 0)
                {
                    outParam = errMsg;
                    return -1;
                }
                outParam = joJsonOut.ToString();
                return 0;
            }
            catch (Exception ex)
            {
                outParam = "insertFee 异常：" + ex.Message;
                return -1;
            }
        }
        #endregion
        #region 医院承载业务处理

        #region 医保保存相关：保存病人就诊时上传医保信息，保存病人登记信息，保存病人费用明细

        /// <summary>
        /// 保存挂号登记信息 
        /// </summary>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private int saveToMi(out string errMsg)
        {
            // Writes the insurance info, the registration and then the fee rows, stopping at the
            // first failure. Rows already written by earlier calls are not undone here.
            errMsg = "";
            try
            {


                if (insertPatCurInsuInfo(out errMsg) != 0)
                {
                    return -1;
                }
                if (saveRegisterInfo(out errMsg) != 0)
                {
                    return -1;
                }
                // Each fee row is stamped with the visit id and person number from 6201 before
                // insertion. A null jaFee throws here and yields -1.
                foreach (JToken fee in jaFee)
                {
                    fee["mdtrt_id"] = MPat.mdtrtID;
                    fee["psn_no"] = MPat.psn_no;
                }
                if (insertFee(jaFee, out errMsg) != 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                errMsg = "saveToMi:" + ex.Message;
                return -1;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 解析移动支付返回的数据，取出code和message
        /// </summary>
        /// <param name="joRtn"></param>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public int ParseCenterRtnValue(JObject joRtn, out string errorMsg)
        {
            // Reads message and code from a mobile-pay reply and returns the code as an integer,
            // so 0 means success. A missing or non-numeric code returns -1 with an exception
            // message instead.
            try
            {
                errorMsg = JsonHelper.getDestValue(joRtn, "message");
               
                return int.Parse(JsonHelper.getDestValue(joRtn, "code"));
            }
            catch (Exception ex)
            {
                errorMsg = "解析移动支付返参发生异常：" + ex.Message;
                return -1;
            }
        }
    }
}
