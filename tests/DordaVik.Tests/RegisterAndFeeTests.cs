/*
 * Drives card reading, inpatient registration and its cancellations, and inpatient fee upload end
 * to end. Each step is checked against the rows it leaves at the centre (center_* tables), on the
 * platform (BS_MedInsu* tables) and in the HIS (his_* tables). Each dialog a call opens is
 * answered by a background task started before the call, because the call only returns once its
 * dialog is closed; the test then checks that task's result to prove the dialog appeared. Admit is
 * the shared setup: it puts the LiSi card in Global.pat, reads it choosing row 1, registers
 * admission 1002 and returns the new visit id the later tests work on.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Reading the card (GetPatientInfo M1/Z1), inpatient registration and its cancellations
    /// (Register Z2/Z2C/Z6C and the no-op types) and inpatient fee upload (FeeUpload Z3/Z3C),
    /// through the HIS client example against the stand-in server; the dialogs are answered here.
    /// </summary>
    public class RegisterAndFeeTests
    {
        /// <summary>
        /// Certificate number fed to Card; in its coverage dialog row 0 is the 390 coverage and row
        /// 1 the 310 coverage, as the Z1 test and Admit show.
        /// </summary>
        const string LiSi = "420106195611030022";   // seed person 李四: two coverages, identity 2304; HIS admission 1002

        /// <summary>
        /// Runs Ui.OnForm on a pool thread so it can wait for the named form while the test thread
        /// is blocked in the call that opens it; the tests treat a false result as the form never
        /// having shown.
        /// </summary>
        static Task<bool> Answer(string form, Action<Form> act) => Task.Run(() => Ui.OnForm(form, act));

        static void Click(Form f) => Ui.Field<Button>(f, "btnOK").PerformClick();

        /// <summary>Puts a card in the reader: readCard asks 1101 for the certificate number Global.pat holds.</summary>
        static void Card(string certNo) => Global.pat = new Patients { mdtrtcertNO = certNo };

        /// <summary>GetPatientInfo with the coverage dialog answered by choosing row <paramref name="row"/>;
        /// returns the reply and the coverage name the dialog showed for that row.</summary>
        static (JObject reply, string shown) ReadCard(string businessType, int row)
        {
            string shown = null;
            var answer = Answer("PatientInsuInfo", f =>
            {
                var grid = Ui.Field<DataGridView>(f, "dgvInsuInfo");
                // Setting CurrentCell moves the selection to that row, so the OK that follows
                // confirms the coverage in that row.
                grid.CurrentCell = grid.Rows[row].Cells[0];
                // Captured before OK closes the form; it is read only after answer.Result has
                // waited for this lambda to finish.
                shown = (string)grid.Rows[row].Cells["insutype_name"].Value;
                Click(f);
            });
            JObject reply = Host.Call("GetPatientInfo", Host.Input(businessType));
            // Result blocks until the answering task ends, so shown has been set by the time it is
            // returned.
            Assert.True(answer.Result, "no coverage dialog");
            return (reply, shown);
        }

        /// <summary>Admits HIS patient 1002 (李四, employee coverage) with disease I20.000; returns the reply and the visit id.</summary>
        static (JObject reply, string mdtrtId) Admit()
        {
            Card(LiSi);
            // Row 1 picks the 310 coverage; the reply's result is passed on unchanged as
            // patientInfo for Z2.
            JObject patientInfo = (JObject)ReadCard("M1", 1).reply["result"];
            var answer = Answer("OutpatientRegistration", f =>
            {
                // Index 0 is the first disease offered; Register_Z2 expects it to be I20.000.
                Ui.Field<ComboBox>(f, "dblkcbxDisease").SelectedIndex = 0;
                Click(f);
            });
            JObject reply = Host.Call("Register", Host.Input("Z2", new JObject { { "admID", "1002" }, { "billID", "B1002" }, { "patientInfo", patientInfo } }));
            Assert.True(answer.Result, "no registration dialog");
            // Newest row first, so a database that already holds earlier admissions of 1002 from
            // other tests still yields this visit's mdtrt_id.
            var reg = Host.Sql("SELECT mdtrt_id FROM his_register WHERE admID='1002' ORDER BY ID DESC");
            return (reply, (string)reg[0]["mdtrt_id"]);
        }

        /// <summary>
        /// The insuAdmObj the HIS sends with Z3, Z3C and Z6C for admission 1002; only mdtrt_id
        /// changes between tests.
        /// </summary>
        static JObject AdmObj(string mdtrtId) => new JObject {
            { "insuAdmObj", new JObject { { "admID", "1002" }, { "psn_no", "42010000000000000002" }, { "mdtrt_id", mdtrtId },
                                          { "insuplc_admdvs", "420106" }, { "psn_name", "李四" } } } };

        /// <summary>Answers a Yes/No message box with <paramref name="answer"/>; returns its text.</summary>
        static string AnswerBox(DialogResult answer)
        {
            string text = "";
            Assert.True(Ui.OnForm("MessageBoxForm", f =>
            {
                text = Ui.Field<string>(f, "msgbox_text");
                // DialogResult.Yes.ToString() is "Yes", so the enum value picks the button by the
                // caption the box shows.
                f.Controls.OfType<Button>().First(b => b.Text == answer.ToString()).PerformClick();   // Mono's box: buttons "Yes", "No"
            }, 30000), "no message box");
            return text;
        }

        /// <summary>A call straight to the stand-in centre, as another system would make it.</summary>
        static JObject Centre(string infno, JObject input)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                // UTF-8 on the WebClient keeps the Chinese text in the JSON body intact; infno is
                // sent both as a header and inside the body.
                web.Headers["infno"] = infno;
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The whole reply is parsed; callers treat an infcode of 0 as accepted.
                return JObject.Parse(web.UploadString(Host.Server + "/center", new JObject { { "infno", infno }, { "input", input } }.ToString()));
            }
        }

        [Fact]
        public void GetPatientInfo_M1_ReadsTheCardAndAddsTheChosenCoverage()
        {
            Card("");   // none given: the stand-in reads the card in the reader (张三)
            var (reply, shown) = ReadCard("M1", 0);

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("张三", (string)reply["result"]["output"]["baseinfo"]["psn_name"]);
            Assert.Equal("职工基本医疗保险", shown);   // named by the platform's 09010054
            Assert.Equal("310", (string)reply["result"]["selectedInsuInfo"]["insutype"]);
            Assert.Equal("420102198005120011", (string)reply["result"]["selectedInsuInfo"]["mdtrt_cert_no"]);
            Assert.Empty((JObject)reply["result"]["selectedIdInfo"]);
            // The reply's message id ties the read to one 1101 transaction, which must appear both
            // in the centre's own log and in the platform's log.
            string msgid = (string)reply["result"]["inf_refmsgid"];
            Assert.Equal("1101", (string)Host.Sql($"SELECT infno FROM center_txn WHERE msgid='{msgid}'")[0]["infno"]);
            Assert.Equal("1101", (string)Host.Sql($"SELECT infno FROM BS_MedInsuTransactionLog WHERE MSGID='{msgid}'")[0]["infno"]);
        }

        [Fact]
        public void GetPatientInfo_Z1_WarnsOfASpecialIdentity()
        {
            Card(LiSi);
            string warning = null;
            // Started before the read so the identity warning box, which opens during the call, is
            // closed and its text captured for the check below.
            var box = Task.Run(() => warning = Ui.CloseMessageBox(30000));
            JObject reply = ReadCard("Z1", 0).reply;
            box.Wait();

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("390", (string)reply["result"]["selectedInsuInfo"]["insutype"]);
            Assert.Equal("2304", (string)reply["result"]["selectedIdInfo"]["psn_idet_type"]);
            Assert.Equal("该人员存在特殊人员身份为2304", warning);
        }

        [Fact]
        public void Register_Z2_AdmitsAtTheCentreAndSavesOnThePlatformAndInTheHis()
        {
            var (reply, mdtrtId) = Admit();

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("登记成功", (string)reply["errorMessage"]);
            // The same visit id must appear on all three sides: the centre's visit, exactly one
            // platform registration row with Type 1 and ValidFlag 1, and the HIS register row tied
            // to bill B1002.
            var visit = Host.Sql($"SELECT psn_no, insutype, med_type, dise_codg, valid FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0];
            Assert.Equal("42010000000000000002", (string)visit["psn_no"]);
            Assert.Equal("310", (string)visit["insutype"]);
            Assert.Equal("21", (string)visit["med_type"]);
            Assert.Equal("I20.000", (string)visit["dise_codg"]);
            var reg = Host.Sql($"SELECT Type, ValidFlag, Adm_Dr, InsuType, DiseasecCode FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}'");
            Assert.Single(reg);
            Assert.Equal("1", (string)reg[0]["Type"]);
            Assert.Equal("1", (string)reg[0]["ValidFlag"]);
            Assert.Equal("310", (string)reg[0]["InsuType"]);
            Assert.Equal("I20.000", (string)reg[0]["DiseasecCode"]);
            Assert.Single(Host.Sql($"SELECT 1 FROM his_register WHERE mdtrt_id='{mdtrtId}' AND valid=1 AND billID='B1002'"));
            // The coverage chosen when reading (310) and the person's identity 2304 are kept
            // together on the platform under the visit id.
            Assert.Single(Host.Sql($"SELECT 1 FROM BS_MedInsuPatInsuInfo WHERE MdtrtID='{mdtrtId}' AND Insutype='310' AND PsnIdettype='2304'"));
        }

        [Fact]
        public void Register_Z2C_CancelsTheAdmissionEverywhere()
        {
            string mdtrtId = Admit().mdtrtId;
            // Z2C carries admID, psn_no and mdtrt_id in the second argument of Host.Input, where
            // Z6C and Z3 pass an insuAdmObj as the third.
            JObject reply = Host.Call("Register", Host.Input("Z2C", new JObject { { "admID", "1002" }, { "psn_no", "42010000000000000002" }, { "mdtrt_id", mdtrtId } }));

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("取消医保登记成功", (string)reply["errorMessage"]);
            // All three copies stay in place with their valid flag set to 0.
            Assert.Equal(0, (int)Host.Sql($"SELECT valid FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
            Assert.Equal("0", (string)Host.Sql($"SELECT ValidFlag FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}'")[0]["ValidFlag"]);
            Assert.Equal(0, (int)Host.Sql($"SELECT valid FROM his_register WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
        }

        [Fact]
        public void Register_Z6C_CancelsTheDischargeAtTheCentre()
        {
            string mdtrtId = Admit().mdtrtId;
            // A direct 2402 with dscginfo for the visit gives Z6C something at the centre to undo;
            // afterwards dscg must be back to 0.
            Assert.Equal(0, (int)Centre("2402", new JObject { { "dscginfo", new JObject { { "mdtrt_id", mdtrtId } } } })["infcode"]);
            JObject reply = Host.Call("Register", Host.Input("Z6C", null, AdmObj(mdtrtId)));

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("取消出院登记成功", (string)reply["errorMessage"]);
            Assert.Equal(0, (int)Host.Sql($"SELECT dscg FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["dscg"]);
        }

        [Fact]
        public void Register_AcceptsTheNoOpTypesAndDoesNothing()
        {
            // Counting centre transactions before and after proves that none of these types
            // reaches the centre.
            int calls = Host.Sql("SELECT count(*) n FROM center_txn")[0].Value<int>("n");
            foreach (string type in new[] { "M2", "M2C", "Z0", "Z6" })
                Assert.Equal("", HisClient.Program.Call("Register", Host.Input(type, null, new JObject { { "insuAdmObj", new JObject { { "disDateTime", "2024-06-10 09:00:00" } } } }).ToString()));
            foreach (string type in new[] { "M3", "M3C" })
                Assert.Equal("", HisClient.Program.Call("FeeUpload", Host.Input(type).ToString()));
            Assert.Equal(calls, Host.Sql("SELECT count(*) n FROM center_txn")[0].Value<int>("n"));
        }

        [Fact]
        public void Register_Z2C_WhenTheCentreRefuses_CancelsInTheHisOnlyIfTheOperatorForcesIt()
        {
            string mdtrtId = Admit().mdtrtId;
            // the visit settled at the centre: it refuses to cancel the admission
            Host.Call("FeeUpload", Host.Input("Z3", new JObject { { "billID", "B1002" } }, AdmObj(mdtrtId)));
            Centre("2402", new JObject { { "dscginfo", new JObject { { "mdtrt_id", mdtrtId } } } });
            Assert.Equal(0, (int)Centre("2304", new JObject { { "data", new JObject { { "mdtrt_id", mdtrtId } } } })["infcode"]);
            JObject input = Host.Input("Z2C", new JObject { { "admID", "1002" }, { "psn_no", "42010000000000000002" }, { "mdtrt_id", mdtrtId } });
            string asked = "";

            // The No must be given while Register waits on its box; asked keeps the box text for
            // the check below.
            var no = Task.Run(() => asked = AnswerBox(DialogResult.No));
            JObject kept = Host.Call("Register", input);
            no.Wait();
            // -1 with the registration still at ValidFlag 1: declining leaves the platform
            // untouched.
            Assert.Equal(-1, (int)kept["errorCode"]);
            Assert.Contains("存在有效结算", asked);
            Assert.Equal("1", (string)Host.Sql($"SELECT ValidFlag FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}'")[0]["ValidFlag"]);

            // Same input again; this time Yes forces the cancel.
            var yes = Task.Run(() => AnswerBox(DialogResult.Yes));
            JObject forced = Host.Call("Register", input);
            yes.Wait();
            Assert.Equal(0, (int)forced["errorCode"]);
            Assert.Equal("0", (string)Host.Sql($"SELECT ValidFlag FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}'")[0]["ValidFlag"]);
            Assert.Equal(0, (int)Host.Sql($"SELECT valid FROM his_register WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
            // valid stays 1 at the centre: a forced cancel only reaches the platform and the HIS.
            Assert.Equal(1, (int)Host.Sql($"SELECT valid FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
        }

        [Fact]
        public void Register_Z2C_WhenTheCentreHasNoValidAdmission_CancelsOnThePlatformAndInTheHisWithoutAsking()
        {
            string mdtrtId = Admit().mdtrtId;
            // the admission was cancelled at the centre already
            Assert.Equal(0, (int)Centre("2404", new JObject { { "data", new JObject { { "mdtrt_id", mdtrtId } } } })["infcode"]);
            // Listens for a message box during the call; the empty result asserted below is what
            // the test takes as no question having been asked.
            var box = Task.Run(() => Ui.CloseMessageBox(5000));
            JObject reply = Host.Call("Register", Host.Input("Z2C", new JObject { { "admID", "1002" }, { "psn_no", "42010000000000000002" }, { "mdtrt_id", mdtrtId } }));

            Assert.Equal("", box.Result);
            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("0", (string)Host.Sql($"SELECT ValidFlag FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}'")[0]["ValidFlag"]);
            Assert.Equal(0, (int)Host.Sql($"SELECT valid FROM his_register WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
        }

        [Fact]
        public void FeeUpload_Z3_UploadsTheMappedHisFeesPricedByTheCentre()
        {
            string mdtrtId = Admit().mdtrtId;
            // Z3 reads the HIS fees of bill B1002 and sends the mapped ones to the centre for this
            // visit.
            JObject reply = Host.Call("FeeUpload", Host.Input("Z3", new JObject { { "billID", "B1002" } }, AdmObj(mdtrtId)));

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("住院费用上传成功", (string)reply["errorMessage"]);
            // 12 HIS fees, 11 mapped (Y0004 has no map and is not sent)
            Assert.Equal(11, Host.Sql($"SELECT count(*) n FROM center_fee WHERE mdtrt_id='{mdtrtId}' AND valid=1")[0].Value<int>("n"));
            var fees = Host.Sql($"SELECT feedetl_sn, fulamt_ownpay_amt, chrg_bchno, med_type FROM BS_MedInsuFeeDetail WHERE MdtrtID='{mdtrtId}' AND ValidFlag=1 ORDER BY ID");
            Assert.Equal(11, fees.Count);
            // Every uploaded row carries the admission id as its batch number and med_type 21, the
            // medical type set at registration.
            Assert.All(fees, f => Assert.Equal("1002", (string)f["chrg_bchno"]));
            Assert.All(fees, f => Assert.Equal("21", (string)f["med_type"]));
            Assert.Equal(88.0, (double)fees.First(f => (string)f["feedetl_sn"] == "1002-4")["fulamt_ownpay_amt"]);   // 丙类 item, priced by the centre
        }

        [Fact]
        public void FeeUpload_Z3_WithPreAnalysis_ReportsTheWarningAndItsHandling()
        {
            string mdtrtId = Admit().mdtrtId;
            // The ini beside the assembly that holds Global; its text is kept so finally can
            // restore the original setting for later tests even if the call throws.
            string ini = Path.Combine(Path.GetDirectoryName(typeof(Global).Assembly.Location), "INSUConfigure.ini");
            string kept = File.ReadAllText(ini);
            JObject reply;
            try
            {
                File.WriteAllText(ini, kept.Replace("isOpenAnalysis=0", "isOpenAnalysis=1"));
                var answer = Answer("PreAndInProcessAnalysisForm", f =>
                {
                    // The reason typed here must reach the centre as the handling reason for the
                    // warning.
                    Ui.Field<TextBox>(f, "txtReason").Text = "病情需要";
                    Click(f);
                });
                reply = Host.Call("FeeUpload", Host.Input("Z3", new JObject { { "billID", "B1002" } }, AdmObj(mdtrtId)));
                Assert.True(answer.Result, "no analysis dialog");
            }
            finally
            {
                File.WriteAllText(ini, kept);
            }

            Assert.Equal(0, (int)reply["errorCode"]);
            JObject analysis = JObject.Parse((string)Host.Sql("SELECT output FROM center_txn WHERE infno='3101' ORDER BY ID DESC")[0]["output"]);
            // Single() also asserts that the analysis returned exactly one warning.
            JToken warn = analysis["output"]["result"].Single();
            Assert.Equal("R001", (string)warn["rule_id"]);   // 布洛芬 2 > 1
            Assert.Equal(mdtrtId, (string)warn["mdtrt_id"]);
            // Matched through the warning's jr_id, which the centre stores as warn_rslt_id on the
            // feedback.
            Assert.Equal("病情需要", (string)Host.Sql($"SELECT dspo_way_rea FROM center_warn_feedback WHERE warn_rslt_id='{warn["jr_id"]}'")[0]["dspo_way_rea"]);
            // The warning does not stop the upload: all 11 mapped fees still arrive.
            Assert.Equal(11, Host.Sql($"SELECT count(*) n FROM center_fee WHERE mdtrt_id='{mdtrtId}' AND valid=1")[0].Value<int>("n"));
        }

        [Fact]
        public void FeeUpload_Z3C_TakesTheFeesBackAtTheCentreAndOnThePlatform()
        {
            string mdtrtId = Admit().mdtrtId;
            // Fees are uploaded first so Z3C has something to take back.
            Host.Call("FeeUpload", Host.Input("Z3", new JObject { { "billID", "B1002" } }, AdmObj(mdtrtId)));
            JObject reply = Host.Call("FeeUpload", Host.Input("Z3C", null, AdmObj(mdtrtId)));

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("住院费用上传取消成功", (string)reply["errorMessage"]);
            // Neither the centre nor the platform keeps a valid fee row for the visit.
            Assert.Empty(Host.Sql($"SELECT 1 FROM center_fee WHERE mdtrt_id='{mdtrtId}' AND valid=1"));
            Assert.Empty(Host.Sql($"SELECT 1 FROM BS_MedInsuFeeDetail WHERE MdtrtID='{mdtrtId}' AND ValidFlag=1"));
        }
    }
}
