/*
 * Checks the rules of the business layer one scenario at a time, through Host.Call for the entry
 * points and through reflection for business classes that the test assembly cannot reach directly.
 * New builds a business object by type name. Run invokes a method, asserts that it returns 0 and
 * hands back the argument array so that ref and out values can be read. Ok answers a sequence of
 * dialogs on a background task. Admit registers admission 1002 and returns the centre's visit id
 * from Global.pat, which Inpatient then puts into the Z3 and Z4 inputs. Sent reads the envelopes
 * the centre received, so tests check what was actually sent. Tests lean on globals set by an
 * earlier Init or call, so the order of steps within a test matters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// The rules the business layer rests on, against the stand-in server: the environment set-up,
    /// the card read, fee batching, pre-settlement's checks, the insurance label, the mobile-pay
    /// sum check and the centre sign-in.
    /// </summary>
    public class BusinessRulesTests
    {
        /// <summary>
        /// The person number and certificate number of the person on admission 1002, as the centre
        /// knows them; the card data and the checks below use these.
        /// </summary>
        const string LiSiNo = "42010000000000000002", LiSiCert = "420106195611030022";

        // The business classes are internal to DordaVik.dll, so they are reached through reflection.
        static object New(string type, params object[] args) =>
            Activator.CreateInstance(typeof(Global).Assembly.GetType("DordaVik.Business." + type), args);

        /// <summary>
        /// MethodBase.Invoke writes ref and out results back into args, so returning args lets
        /// callers read them; any return value other than 0 fails the test.
        /// </summary>
        static object[] Run(object target, string method, params object[] args)
        {
            Assert.Equal(0, (int)target.GetType().GetMethod(method).Invoke(target, args));
            return args;
        }

        /// <summary>Clicks OK on each named dialog as it opens, one after the other.</summary>
        static Task<bool> Ok(params string[] forms) =>
            Task.Run(() => forms.All(name => Ui.OnForm(name, f => Ui.Field<Button>(f, "btnOK").PerformClick())));

        /// <summary>The envelopes the centre received for a function number that name the visit.</summary>
        static JObject[] Sent(string infno, string mdtrtId) =>
            Host.Sql($"SELECT input FROM center_txn WHERE infno='{infno}' AND input LIKE '%{mdtrtId}%' ORDER BY ID")
                .Select(r => JObject.Parse((string)r["input"])).ToArray();

        /// <summary>Admits 李四 (HIS admission 1002) through Register Z2 and returns the centre's visit id.</summary>
        static string Admit()
        {
            // The card as a read would return it: the chosen coverage carries insurance type 390
            // and insured area 420106, which Register passes on to the centre.
            var card = new JObject {
                { "output", new JObject { { "baseinfo", new JObject { { "psn_no", LiSiNo }, { "psn_name", "李四" }, { "psn_cert_type", "01" }, { "certno", LiSiCert } } } } },
                { "selectedInsuInfo", new JObject { { "insutype", "390" }, { "insuplc_admdvs", "420106" }, { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", LiSiCert }, { "psn_type", "1501" } } },
                { "selectedIdInfo", new JObject() } };
            // Ok must start before Register, which blocks on the registration dialog until it is
            // answered.
            var ok = Ok("OutpatientRegistration");
            var reply = Host.Call("Register", Host.Input("Z2", new JObject { { "admID", "1002" }, { "billID", "B1002" }, { "patientInfo", card } }));
            Assert.True(ok.Result);
            Assert.Equal(0, (int)reply["errorCode"]);
            // Register leaves the new visit id in Global.pat, so it is read from there.
            return Global.pat.mdtrtID;
        }

        /// <summary>
        /// Z3 and Z4 both take the admission, person and visit in insuAdmObj and the bill in their
        /// params.
        /// </summary>
        static JObject Inpatient(string businessType, string mdtrtId) =>
            Host.Input(businessType, new JObject { { "billID", "B1002" } }, new JObject { { "insuAdmObj", new JObject {
                { "admID", "1002" }, { "psn_no", LiSiNo }, { "mdtrt_id", mdtrtId }, { "insuplc_admdvs", "420106" }, { "psn_name", "李四" } } } });

        [Fact]
        public void InitEnvironment_ReadsPascalCaseKeysAndTheP1CamelCaseKeys()
        {
            var pascal = Host.Input("Init");
            // hospID 7 shows up as hisHospitalDr, while hospitalDr stays 1.
            pascal["session"][0]["hospID"] = "7";
            Assert.Equal(0, (int)Host.Call("Init", pascal)["errorCode"]);
            Assert.Equal((1, 7, 1, 1, "1", "420100", "H42010000001", "演示医院"), (Global.inf.hospitalDr, Global.inf.hisHospitalDr, Global.inf.interfaceDr,
                Global.inf.interfaceDr_TY, Global.inf.interfaceID, Global.inf.areaCode, Global.inf.hospitalNO, Global.inf.hospitalName));
            Assert.Equal((Host.Server + "/center", "v1.0", "SM3", "YBXT"), (Global.inf.centerURL, Global.inf.version, Global.inf.signatureType, Global.inf.recivedSystem));
            // The platform's own address and path are read from the INSU configuration, not from
            // the input.
            Assert.Equal(("http://127.0.0.1:18080", "insu"), (Global.insuConfig.ip, Global.insuConfig.url));
            Assert.Equal(("demo", "演示用户", "3", "1", "门诊收费处"), (Global.user.ID, Global.user.name, Global.user.type, Global.user.officeID, Global.user.officeName));

            // Platform direct connect with businessType P1 sends the interface info in camelCase.
            var p1 = Host.Input("P1", new JObject { { "data", new JObject { { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", "421002199202290033" } } } },
                new JObject { { "funNO", "1101" } });
            // The P1 interface info uses camelCase keys and values different from Init's, so each
            // global checked after the call shows which key set was read.
            p1["interfaceinfo"] = new JObject { { "hospitalID", "2" }, { "hospitalName", "直连医院" }, { "medInsuInterfaceID", "5" }, { "interfaceNO", "YB5" },
                { "centerURL", Host.Server + "/center" }, { "centerURL2", "" }, { "areaCode", "420111" }, { "dLLName", "DordaVik.dll" }, { "hospitalNO", "H42011100002" } };
            var direct = Host.Call("PlatformDirectConnect", p1);
            Assert.Equal(0, (int)direct["errorCode"]);
            Assert.Equal("王五", (string)direct["result"]["output"]["baseinfo"]["psn_name"]);
            Assert.Equal((2, 5, "YB5", "420111"), (Global.inf.hospitalDr, Global.inf.interfaceDr, Global.inf.interfaceID, Global.inf.areaCode));
            // The envelope is found by the reply's inf_refmsgid; its hospital code, name and area
            // come from the P1 interface info.
            var sent = JObject.Parse((string)Host.Sql($"SELECT input FROM center_txn WHERE msgid='{direct["result"]["inf_refmsgid"]}'")[0]["input"]);
            Assert.Equal(("H42011100002", "直连医院", "420111"), ((string)sent["fixmedins_code"], (string)sent["fixmedins_name"], (string)sent["mdtrtarea_admvs"]));

            // The next entry point's PascalCase keys are read as such again.
            var after = Host.Call("Init", Host.Input("Init"));
            Assert.Equal(0, (int)after["errorCode"]);
            // After the next Init, hospital 1's values are back, so the camelCase reading did not
            // carry over.
            Assert.Equal((1, "H42010000001"), (Global.inf.hospitalDr, Global.inf.hospitalNO));
        }

        [Fact]
        public void CentreFileDownload_ThatTheCentreRefuses_LeavesTheLocalFileFree()
        {
            // Init sets Global.curEvt.path, under whose Download folder SaveFile writes.
            Assert.Equal(0, (int)Host.Call("Init", Host.Input("Init"))["errorCode"]);
            object centre = New("CenterBusiness");
            var cert = new JObject { { "output", new JObject { { "file_qury_no", "F-NONE" }, { "filename", "none.zip" } } } };

            // SaveFile is given a file query number the centre does not know.
            var reply = (JObject)centre.GetType().GetMethod("SaveFile").Invoke(centre, new object[] { cert });

            // −100 is the code returned when the centre refuses the download.
            Assert.Equal(-100, (int)reply["errorCode"]);
            // Opening with FileShare.None succeeds only if no other handle to the file is open,
            // and FileMode.Open also needs the file to exist; either failure throws and fails the
            // test.
            using (new System.IO.FileStream(Global.curEvt.path + "/Download/none.zip", System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None)) { }
        }

        [Fact]
        public void ReadCard_Sends1101FromThePatientHeldAndFillsTheGlobalsFromTheReply()
        {
            // The patient held before the read supplies the 1101 input: certificate type and
            // number, name and card serial.
            Global.pat = new Patients { mdtrtcertType = "02", mdtrtcertNO = LiSiCert, certType = "01", certNO = LiSiCert, name = "李四", card = new Card { SN = "S1" } };
            // Ok starts first, because the call blocks on the insurance info dialog.
            var ok = Ok("PatientInsuInfo");
            var reply = Host.Call("GetPatientInfo", Host.Input("M1"));
            Assert.True(ok.Result);
            Assert.Equal(0, (int)reply["errorCode"]);

            var data = JObject.Parse((string)Host.Sql("SELECT TOP 1 input FROM center_txn WHERE infno='1101' ORDER BY ID DESC")[0]["input"])["input"]["data"];
            // DeepEquals ignores key order; begntime goes out empty.
            Assert.True(JToken.DeepEquals(new JObject { { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", LiSiCert }, { "card_sn", "S1" }, { "begntime", "" },
                { "psn_cert_type", "01" }, { "certno", LiSiCert }, { "psn_name", "李四" } }, data), data.ToString());
            var p = Global.pat;
            // After the read the card serial is empty although S1 was sent, and the person number
            // and other fields hold the reply's values.
            Assert.Equal((LiSiNo, "李四", LiSiCert, "01", "02", LiSiCert, ""), (p.psn_no, p.name, p.certNO, p.certType, p.mdtrtcertType, p.mdtrtcertNO, p.card.SN));
            // insuinfo is a list: the globals take its first coverage (390, 420106).
            Assert.Equal(("420106", "390", ""), (p.insuplc_admdvs, p.insuType, p.emp_name));
            Assert.Equal(LiSiNo, (string)reply["result"]["output"]["baseinfo"]["psn_no"]);
            Assert.Equal("390", (string)reply["result"]["selectedInsuInfo"]["insutype"]);

            // A refused read reports the centre's reason and leaves the globals as they were.
            Global.pat.name = "王五";
            var refused = Host.Call("GetPatientInfo", Host.Input("M1"));
            Assert.Equal(-100, (int)refused["errorCode"]);
            Assert.Contains("读卡失败：姓名[王五]与证件信息不符", (string)refused["errorMessage"]);
            // After the refusal the name stays as set, and the coverage and person number from the
            // earlier read are unchanged.
            Assert.Equal(("王五", "390", LiSiNo), (Global.pat.name, Global.pat.insuType, Global.pat.psn_no));
        }

        [Fact]
        public void UploadFeeToCenter_SendsTheValidRowsInBatchesOfTenAtMost()
        {
            string mdtrt = Admit();
            var up = Host.Call("FeeUpload", Inpatient("Z3", mdtrt));
            Assert.Equal(0, (int)up["errorCode"]);
            // Admission 1002 has 12 HIS fees; the last (Y0004) has no catalogue map (validFlag N).
            Assert.Equal(new[] { 10, 1 }, Sent("2301", mdtrt).Select(e => e["input"]["feedetail"].Count()));
            // Only rows with ValidFlag 1 count, which are the 11 mapped fees.
            var stored = Host.Sql($"SELECT medins_list_codg, chrg_bchno, cnt, inscp_scp_amt FROM BS_MedInsuFeeDetail WHERE MdtrtID='{mdtrt}' AND ValidFlag=1");
            Assert.Equal(11, stored.Count);
            Assert.DoesNotContain(stored, r => (string)r["medins_list_codg"] == "Y0004");
            // The charge batch number stored is the admission id, 1002.
            Assert.All(stored, r => Assert.Equal("1002", (string)r["chrg_bchno"]));
            // cnt is stored as text with exactly four decimals.
            Assert.All(stored, r => Assert.Matches(@"^\d+\.\d{4}$", (string)r["cnt"]));
            Assert.All(stored, r => Assert.NotNull((double?)r["inscp_scp_amt"]));

            // Rows flagged N where a batch would close (4th, 10th, last of 23): each batch still stops at ten.
            Global.pat.adm_Dr = 1002;
            Global.pat.mdtrtID = mdtrt;
            var rows = new JArray(Enumerable.Range(1, 23).Select(i => new JObject {
                { "feedetl_sn", "T4-" + i }, { "mdtrt_id", mdtrt }, { "psn_no", LiSiNo }, { "med_list_codg", "XJ01CAA040A001010100000" },
                { "medins_list_codg", "Y0001" }, { "cnt", "1.23456" }, { "pric", 2 }, { "validFlag", i == 4 || i == 10 || i == 23 ? "N" : "Y" } }));
            // Arguments: function 2301, batch size 10, the rows, and null for the last parameter.
            Run(New("HisMainBusiness"), "uploadFeeToCenter", "2301", 10, rows, null);
            // Skip(2) drops the two batches that the FeeUpload above sent for the same visit.
            var batches = Sent("2301", mdtrt).Skip(2).Select(e => e["input"]["feedetail"].Select(r => (string)r["feedetl_sn"]).ToArray()).ToArray();
            // Batches close every ten input rows, and N rows are left out of their batch: rows
            // 1–10 lose 4 and 10 and send 8, rows 11–20 send 10, and rows 21–23 lose 23 and send
            // 2.
            Assert.Equal(new[] { 8, 10, 2 }, batches.Select(b => b.Length));
            // Every valid row goes out exactly once, in input order.
            Assert.Equal(rows.Where(r => (string)r["validFlag"] == "Y").Select(r => (string)r["feedetl_sn"]), batches.SelectMany(b => b));
            // 1.23456 is stored rounded to four places, as 1.2346.
            Assert.Equal("1.2346", (string)Host.Sql($"SELECT cnt FROM BS_MedInsuFeeDetail WHERE MdtrtID='{mdtrt}' AND feedetl_sn='T4-1'")[0]["cnt"]);
        }

        [Fact]
        public void PreSettlement_WantsUploadedFeesThenDischargesAndPreSettlesWithTheirTotal()
        {
            string mdtrt = Admit();
            var none = Host.Call("Settlement", Inpatient("Z4", mdtrt));
            // Before any fee upload, Z4 refuses with −1 and no discharge (2402) is sent.
            Assert.Equal(-1, (int)none["errorCode"]);
            Assert.True(((string)none["errorMessage"]).Contains("请先右击选择【医保费用上传】！"), (string)none["errorMessage"]);
            Assert.Empty(Sent("2402", mdtrt));

            Assert.Equal(0, (int)Host.Call("FeeUpload", Inpatient("Z3", mdtrt))["errorCode"]);
            // Pre-settlement shows the registration dialog and then the settlement info dialog,
            // and Ok answers them in that order.
            var ok = Ok("OutpatientRegistration", "SettlementInfo");
            var pre = Host.Call("Settlement", Inpatient("Z4", mdtrt));
            Assert.True(ok.Result);
            Assert.Equal(0, (int)pre["errorCode"]);
            Assert.Equal("预结算成功", (string)pre["errorMessage"]);

            // The sum of the valid uploaded fees is what 2303 must carry as medfee_sumamt, to two
            // decimals.
            double total = (double)Host.Sql($"SELECT sum(det_item_fee_sumamt) s FROM BS_MedInsuFeeDetail WHERE MdtrtID='{mdtrt}' AND ValidFlag=1")[0]["s"];
            var discharge = Sent("2402", mdtrt).Single()["input"]["dscginfo"];
            // The discharge takes insurance type 390 from the admission, with diagnosis I20.000.
            Assert.Equal(("390", "I20.000"), ((string)discharge["insutype"], (string)discharge["dise_codg"]));
            var settle = Sent("2303", mdtrt).Single()["input"]["data"];
            Assert.Equal(total, (double)settle["medfee_sumamt"], 2);
            // 2303 carries the admission's batch number 1002, med_type 21 and mid_setl_flag 0.
            Assert.Equal(("1002", "21", "0"), ((string)settle["chrg_bchno"], (string)settle["med_type"], (string)settle["mid_setl_flag"]));
            // dscg 1 at the centre shows that the discharge was applied.
            Assert.Equal(1, (int)Host.Sql($"SELECT dscg FROM center_mdtrt WHERE mdtrt_id='{mdtrt}'")[0]["dscg"]);
            Assert.Equal(total, (double)Host.Sql($"SELECT medfee_sumamt FROM his_presettle WHERE mdtrt_id='{mdtrt}'")[0]["medfee_sumamt"], 2);
            // The centre holds no settlement for the visit, so pre-settling stops short of
            // settling, while his_presettle keeps the total.
            Assert.Empty(Host.Sql($"SELECT setl_id FROM center_setl WHERE mdtrt_id='{mdtrt}'"));
        }

        [Fact]
        public void InsuMessage_LabelsTheRegionTheInsuranceTypeAndAPause()
        {
            object his = New("HisMainBusiness");
            // The area and insurance type decide the region and type in the label; any pause date
            // marks the coverage as paused, while null and empty both count as no pause.
            foreach (var (area, type, paused, label) in new[] {
                ("420102", "310", "", "武汉市医保职工/正常参保"), ("429900", "390", null, "湖北省医保居民/正常参保"),
                ("421000", "310", "2024-01-01", "省内异地职工/暂停参保"), ("110105", "320", "", "跨省异地/正常参保") })
            {
                Global.pat.insuplc_admdvs = area;
                Global.pat.insuType = type;
                Global.pat.paus_insu_date = paused;
                // InsuMessage returns its text through its only parameter, which Run hands back as
                // args[0].
                Assert.Equal("当前选择参保信息：" + label, (string)Run(his, "InsuMessage", new object[] { null })[0]);
            }
        }

        [Fact]
        public void MobilePaySum_TellsHisTheSharesOnlyWhenTheyAddUpToTheTotal()
        {
            Assert.Equal(0, (int)Host.Call("Init", Host.Input("Init"))["errorCode"]);
            // Worked sum: 60 + 10 + 25 + 5 = 100 matches sumamt; with 24.99 the shares come to
            // 99.99, so the result is refused.
            foreach (var (setlId, cash, adds) in new[] { ("T4-MP-1", 25.00m, true), ("T4-MP-2", 24.99m, false) })
            {
                var input = Host.Input("M6", new JObject { { "admID", "1001" }, { "recordID", "R1001" }, { "billID", "B1001" } },
                    new JObject { { "insuAdmObj", new JObject { { "mdtrt_id", "MDT-" + setlId }, { "payOrdId", setlId } } } });
                var type = typeof(Global).Assembly.GetType("DordaVik.Business.MobilePay");
                var ctorArgs = new object[] { input.ToString(), null };
                // The constructor's second parameter is an out string; Invoke writes its value
                // back into ctorArgs[1], which must be empty.
                object pay = type.GetConstructor(new[] { typeof(string), typeof(string).MakeByRefType() }).Invoke(ctorArgs);
                Assert.Equal("", (string)ctorArgs[1]);
                var field = type.GetField("MSettl");
                // Fields are set on the object read from MSettl and it is then stored back; if
                // MSettl is a struct, GetValue yields a boxed copy and the write-back is what
                // makes the changes stick.
                object settl = field.GetValue(pay);
                foreach (var (name, value) in new[] { ("sumamt", 100.00m), ("fundPaySumamt", 60.00m), ("accountPaySumamt", 10.00m), ("personCashPay", cash), ("hospitalPartAmount", 5.00m) })
                    settl.GetType().GetField(name).SetValue(settl, value);
                field.SetValue(pay, settl);

                // The third argument is an out string: the reply for HIS on success, the error
                // text on failure.
                var args = new object[] { new JObject(), new JObject { { "setl_id", setlId } }, null };
                int rc = (int)type.GetMethod("returnMPSettlementInfo").Invoke(pay, args);
                var booked = Host.Sql($"SELECT sumamt, ybAmt, psnAcctAmt, psnCashAmt, hospAmt FROM his_settlement WHERE setl_id='{setlId}'");
                if (adds)
                {
                    Assert.Equal(0, rc);
                    Assert.Equal(100.00m, (decimal)JObject.Parse((string)args[2])["result"]["sumamt"]);
                    // The booked row holds the five shares in column order: total, fund, account,
                    // cash, hospital.
                    Assert.Equal(new[] { 100, 60, 10, 25, 5 }, ((JObject)booked.Single()).Properties().Select(v => (int)(double)v.Value));
                }
                else
                {
                    Assert.Equal(-1, rc);
                    // The error lists each share and the total they failed to match.
                    Assert.Equal("返回结算结果给HIS失败，请联系管理员！ybAmt(60.00)+psnAcctAmt(10.00)+psnCashAmt(24.99)+hospAmt(5.00)!=medFee(100.00)", (string)args[2]);
                    // A mismatch books nothing.
                    Assert.Empty(booked);
                }
            }
        }

        [Fact]
        public void SignIn_GoesToTheCentreOncePerOperatorAndItsNumberTravelsOn()
        {
            var input = Host.Input("Init");
            // An operator code of its own keeps this test's sign records apart from those of other
            // tests.
            input["session"][0]["userCode"] = "t4-sign";
            var first = Host.Call("Init", input);
            Assert.Equal("签到成功", (string)first["errorMessage"]);
            string no = (string)first["result"]["output"]["signinoutb"]["sign_no"];
            var sign = Host.Sql("SELECT sign_no, mac, ip, fixmedins_code FROM center_sign WHERE opter_no='t4-sign'").Single();
            // The centre's sign record carries this machine's mac and ip and the hospital code.
            Assert.Equal((no, Global.curEvt.mac, Global.curEvt.ip, "H42010000001"), ((string)sign["sign_no"], (string)sign["mac"], (string)sign["ip"], (string)sign["fixmedins_code"]));
            Assert.Equal(no, (string)Host.Sql("SELECT SignNO FROM BS_MedInsuSignRecord WHERE UserID='t4-sign'").Single()["SignNO"]);
            // Exactly one 9001 is logged for this operator.
            Assert.Single(Host.Sql("SELECT ID FROM BS_MedInsuTransactionLog WHERE infno='9001' AND updateUserID='t4-sign'"));

            // Signed in: the next call finds the record, and its centre envelopes carry the number.
            var direct = Host.Input("D1", new JObject { { "data", new JObject { { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", LiSiCert } } } }, new JObject { { "funNO", "1101" } });
            direct["session"][0]["userCode"] = "t4-sign";
            var reply = Host.Call("PlatformDirectConnect", direct);
            Assert.Equal(0, (int)reply["errorCode"]);
            // There is still a single sign record, so the second call found the stored sign-in and
            // did not sign in again.
            Assert.Single(Host.Sql("SELECT sign_no FROM center_sign WHERE opter_no='t4-sign'"));
            // The direct call's centre envelope carries the sign number from Init.
            Assert.Equal(no, (string)JObject.Parse((string)Host.Sql($"SELECT input FROM center_txn WHERE msgid='{reply["result"]["inf_refmsgid"]}'")[0]["input"])["sign_no"]);

            // The centre out of reach: Init says so and no sign record is kept.
            input["session"][0]["userCode"] = "t4-nocentre";
            // Port 1 makes the connection fail; the variable is cleared in finally so later calls
            // reach the centre again.
            Environment.SetEnvironmentVariable("YINHAI_CENTER_URL", "http://127.0.0.1:1/center");
            JObject failed;
            try { failed = Host.Call("Init", input); }
            finally { Environment.SetEnvironmentVariable("YINHAI_CENTER_URL", null); }
            Assert.Equal(-1, (int)failed["errorCode"]);
            Assert.StartsWith("签到异常", (string)failed["errorMessage"]);
            // A failed sign-in stores no sign record for the operator.
            Assert.Empty(Host.Sql("SELECT SignNO FROM BS_MedInsuSignRecord WHERE UserID='t4-nocentre'"));
        }
    }
}
