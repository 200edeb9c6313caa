/*
 * Runs outpatient and inpatient settlements and their cancellations end to end, then checks that
 * centre, platform and HIS rows agree on amounts and validity. Answer starts one background task
 * that answers a fixed sequence of dialogs, so each call is preceded by its dialog script and
 * followed by a Wait. OutpatientSettlement settles admission 1001 from the card in the reader.
 * Admission registers admission 1002 from a hand-built patientInfo, uploads its fees and returns
 * the insuAdmObj that the inpatient tests pass on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>Settlement through the HIS client example: outpatient M4/M5/M5C, inpatient Z4/Z5/Z5C, Z4C refused.</summary>
    public class SettlementTests
    {
        /// <summary>Answers the dialogs in the order they open, on a background thread.</summary>
        static Task Answer(params (string form, Action<Form> act)[] steps) => Task.Run(() =>
        {
            // Forms are awaited one after another on one thread, so a step starts only once the
            // previous form has been handled; a form that never opens fails the task, which
            // surfaces at Wait.
            foreach (var (form, act) in steps)
                Assert.True(Ui.OnForm(form, act), form + " did not open");
        });

        static void Ok(Form f) => Ui.Field<Button>(f, "btnOK").PerformClick();

        /// <summary>Picks the first disease the registration dialog offers, then OK.</summary>
        static void PickDisease(Form f)
        {
            Ui.Field<ComboBox>(f, "dblkcbxDisease").SelectedIndex = 0;
            Ok(f);
        }

        /// <summary>M5 for 张三 (admID 1001, the card in the reader), the disease picked in the registration dialog.</summary>
        static JObject OutpatientSettlement()
        {
            // Order matters: coverage confirmed as shown, a message box dismissed by closing it,
            // the first disease picked, then the settlement confirmed.
            var dialogs = Answer(("PatientInsuInfo", Ok), ("MessageBoxForm", f => f.Close()),
                                 ("OutpatientRegistration", PickDisease),
                                 ("SettlementInfo", Ok));
            var reply = Host.Call("Settlement", Host.Input("M5", new JObject { { "admID", "1001" }, { "recordID", "R1001" }, { "billID", "B1001" } }));
            dialogs.Wait();
            return reply;
        }

        /// <summary>李四 (admID 1002) admitted through Register Z2 and his HIS fees uploaded through FeeUpload Z3; returns the insuAdmObj the HIS then sends.</summary>
        static JObject Admission()
        {
            // Coverage 310 is built by hand, so the inpatient setup needs no card read and no
            // coverage dialog.
            var insu = new JObject { { "insutype", "310" }, { "insuplc_admdvs", "420106" }, { "psn_type", "11" },
                                     { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", "420106195611030022" } };
            var patientInfo = new JObject {
                { "output", new JObject {
                    { "baseinfo", new JObject { { "psn_no", "42010000000000000002" }, { "psn_name", "李四" }, { "psn_cert_type", "01" }, { "certno", "420106195611030022" } } },
                    { "insuinfo", new JArray { insu } }, { "idetinfo", new JArray() } } },
                { "selectedInsuInfo", insu }, { "selectedIdInfo", new JObject() } };
            // Only OK here, with no disease picked at admission; InpatientSettlement picks the
            // disease at discharge.
            var dialogs = Answer(("OutpatientRegistration", Ok));
            var reg = Host.Call("Register", Host.Input("Z2", new JObject { { "admID", "1002" }, { "billID", "B1002" }, { "patientInfo", patientInfo } }));
            dialogs.Wait();
            Assert.Equal(0, (int)reg["errorCode"]);
            // mdtrt_id is asked of the HIS by admID through 05110042 rather than read from the
            // Register reply.
            var adm = new JObject { { "admID", "1002" }, { "psn_no", "42010000000000000002" }, { "insuplc_admdvs", "420106" }, { "psn_name", "李四" },
                                    { "mdtrt_id", (string)Host.Post("his", "05110042", new JObject { { "admID", "1002" } })["result"]["mdtrtId"] },
                                    { "disDateTime", "2024-06-10 09:00:00" } };
            // Uploading the fees here gives Z4 and Z5 something to settle; the tests compare the
            // settled amounts with these rows.
            var fees = Host.Call("FeeUpload", Host.Input("Z3", new JObject { { "billID", "B1002" } }, new JObject { { "insuAdmObj", adm } }));
            Assert.Equal(0, (int)fees["errorCode"]);
            return adm;
        }

        /// <summary>Z5 on an admission: discharge, pre-settlement and settlement, each confirmed in its dialog.</summary>
        static JObject InpatientSettlement(JObject adm)
        {
            // Two dialogs: discharge registration with the first disease, then the settlement
            // confirmation.
            var dialogs = Answer(("OutpatientRegistration", PickDisease), ("SettlementInfo", Ok));
            var reply = Host.Call("Settlement", Host.Input("Z5", new JObject { { "billID", "B1002" } }, new JObject { { "insuAdmObj", adm } }));
            dialogs.Wait();
            return reply;
        }

        [Fact]
        public void M4_ShowsTheRegistrationDialogAndEndsOnOk()
        {
            var dialogs = Answer(("OutpatientRegistration", Ok));
            // Raw call, because M4 answers with a plain string instead of JSON.
            string reply = HisClient.Program.Call("Settlement", Host.Input("M4").ToString());
            dialogs.Wait();

            Assert.Equal("调用结束", reply);
        }

        [Fact]
        public void M5_SettlesTheOutpatientVisitOnThePlatformAndReturnsItToHis()
        {
            var reply = OutpatientSettlement();

            Assert.Equal(0, (int)reply["errorCode"]);
            var setl = (JObject)reply["result"]["output"]["setlinfo"];
            string setlId = (string)setl["setl_id"], mdtrtId = (string)setl["mdtrt_id"];
            Assert.Equal(setlId, (string)reply["result"]["hisInsuInfo"]["setl_id"]);
            // the centre settled the fees it was sent; the platform and the HIS keep its amounts
            var fees = Host.Sql($"SELECT sum(det_item_fee_sumamt) s FROM center_fee WHERE setl_id='{setlId}'");
            Assert.Equal((decimal)fees[0]["s"], (decimal)setl["medfee_sumamt"]);
            var saved = Host.Sql($"SELECT * FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}' AND BillType=1 AND ValidFlag=1");
            // Single() also proves that the platform holds exactly one valid payment row for the
            // settlement.
            Assert.Equal((decimal)setl["medfee_sumamt"], (decimal)saved.Single()["Sumamt"]);
            Assert.Equal((decimal)setl["acct_pay"], (decimal)saved[0]["AccountPaySumamt"]);
            Assert.NotEmpty(Host.Sql($"SELECT * FROM BS_MedInsuSettlementDetail WHERE setl_id='{setlId}'"));
            // The HIS keeps the fund payment as ybAmt.
            Assert.Equal((decimal)setl["fund_pay_sumamt"], (decimal)Host.Sql($"SELECT ybAmt FROM his_settlement WHERE setl_id='{setlId}' AND valid=1").Single()["ybAmt"]);
            // the disease picked in the registration dialog went to the centre with 2203
            Assert.Equal("J06.900", (string)Host.Sql($"SELECT dise_codg FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["dise_codg"]);
        }

        [Fact]
        public void M5C_CancelsTheSettlementFeesAndRegistrationEverywhere()
        {
            var setl = OutpatientSettlement()["result"]["output"]["setlinfo"];
            string setlId = (string)setl["setl_id"], mdtrtId = (string)setl["mdtrt_id"];

            var reply = Host.Call("Settlement", Host.Input("M5C", new JObject { { "admID", "1001" }, { "recordID", "R1001" }, { "billID", "B1001" } },
                new JObject { { "insuAdmObj", new JObject { { "psn_no", setl["psn_no"] }, { "mdtrt_id", mdtrtId }, { "setl_id", setlId }, { "insuplc_admdvs", "420102" } } } }));

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("取消结算成功", (string)reply["errorMessage"]);
            // The centre keeps the original settlement and adds one refund row that points back to
            // it through init_setl_id, with the amounts negated.
            var refund = Host.Sql($"SELECT * FROM center_setl WHERE init_setl_id='{setlId}'").Single();
            Assert.Equal(-(decimal)setl["medfee_sumamt"], (decimal)refund["medfee_sumamt"]);
            // The platform's BillType -1 row records the refund's own setl_id as
            // CancelSettlementID.
            Assert.Equal((string)refund["setl_id"], (string)Host.Sql($"SELECT CancelSettlementID FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}' AND BillType=-1").Single()["CancelSettlementID"]);
            Assert.Empty(Host.Sql($"SELECT * FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}' AND ValidFlag=1"));
            Assert.Empty(Host.Sql($"SELECT * FROM center_fee WHERE mdtrt_id='{mdtrtId}' AND valid=1"));
            // Beyond the settlement, M5C also invalidates the fees and the registration at the
            // centre and on the platform.
            Assert.Equal(0, (int)Host.Sql($"SELECT valid FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
            Assert.Equal(0, (int)Host.Sql($"SELECT ValidFlag FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}'")[0]["ValidFlag"]);
            Assert.Empty(Host.Sql($"SELECT * FROM his_settlement WHERE setl_id='{setlId}' AND valid=1"));
        }

        [Fact]
        public void M5C_StopsWhenThePlatformCancelFails_AndTheRetryOffersTheHisRefundAlone()
        {
            var setl = OutpatientSettlement()["result"]["output"]["setlinfo"];
            string setlId = (string)setl["setl_id"], mdtrtId = (string)setl["mdtrt_id"];
            // another workstation cancelled the platform's settlement: the platform refuses the cancel
            Host.Post("insu", "09010052", new JObject { { "HospitalDr", 1 }, { "setl_id", setlId } });
            var input = Host.Input("M5C", new JObject { { "admID", "1001" }, { "recordID", "R1001" }, { "billID", "B1001" } },
                new JObject { { "insuAdmObj", new JObject { { "psn_no", setl["psn_no"] }, { "mdtrt_id", mdtrtId }, { "setl_id", setlId }, { "insuplc_admdvs", "420102" } } } });

            var stopped = Host.Call("Settlement", input);
            Assert.Equal(-1, (int)stopped["errorCode"]);
            Assert.StartsWith("取消平台结算信息", (string)stopped["errorMessage"]);
            // The stop comes before the centre visit or the HIS settlement is touched: both are
            // still valid.
            Assert.Equal(1, (int)Host.Sql($"SELECT valid FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["valid"]);
            Assert.Single(Host.Sql($"SELECT * FROM his_settlement WHERE setl_id='{setlId}' AND valid=1"));

            // the centre now finds the visit's settlement refunded: the operator is offered the HIS refund alone
            var yes = Answer(("MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick()));
            // The retry with the same input goes through after Yes and reports the refund done in
            // the HIS alone.
            var forced = Host.Call("Settlement", input);
            yes.Wait();
            Assert.Equal(0, (int)forced["errorCode"]);
            Assert.StartsWith("该费用在医保中心已成功退费但在HIS未成功退费", (string)forced["errorMessage"]);
        }

        [Fact]
        public void Z4_PreSettlesTheDischargeAndTellsHis()
        {
            var adm = Admission();
            string mdtrtId = (string)adm["mdtrt_id"];
            // Z4 confirms its registration dialog without picking a disease, unlike Z5.
            var dialogs = Answer(("OutpatientRegistration", Ok), ("SettlementInfo", Ok));
            var reply = Host.Call("Settlement", Host.Input("Z4", new JObject { { "billID", "B1002" } }, new JObject { { "insuAdmObj", adm } }));
            dialogs.Wait();

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("预结算成功", (string)reply["errorMessage"]);
            var fees = Host.Sql($"SELECT sum(det_item_fee_sumamt) s FROM center_fee WHERE mdtrt_id='{mdtrtId}' AND valid=1");
            // The pre-settlement reported to the HIS totals every valid fee of the visit.
            Assert.Equal((decimal)fees[0]["s"], (decimal)Host.Sql($"SELECT medfee_sumamt FROM his_presettle WHERE mdtrt_id='{mdtrtId}'").Single()["medfee_sumamt"]);
            Assert.Equal(1, (int)Host.Sql($"SELECT dscg FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["dscg"]);
            // Pre-settlement sets the discharge flag but leaves no settlement at the centre.
            Assert.Empty(Host.Sql($"SELECT * FROM center_setl WHERE mdtrt_id='{mdtrtId}'"));
        }

        [Fact]
        public void Z4C_IsRefused()
        {
            var reply = Host.Call("Settlement", Host.Input("Z4C", new JObject { { "admID", "1002" } }));

            // No admission exists for this call, so the refusal does not depend on one.
            Assert.Equal(-100, (int)reply["errorCode"]);
            Assert.Contains("不支持预结算取消", (string)reply["errorMessage"]);
        }

        [Fact]
        public void Z5_SettlesTheAdmissionOnThePlatformAndReturnsItToHis()
        {
            var adm = Admission();
            string mdtrtId = (string)adm["mdtrt_id"];
            var reply = InpatientSettlement(adm);

            Assert.Equal(0, (int)reply["errorCode"]);
            var setl = (JObject)reply["result"]["output"]["setlinfo"];
            string setlId = (string)setl["setl_id"];
            Assert.Equal(setlId, (string)reply["result"]["hisInsuInfo"]["setl_id"]);
            var fees = Host.Sql($"SELECT sum(det_item_fee_sumamt) s FROM center_fee WHERE setl_id='{setlId}'");
            Assert.Equal((decimal)fees[0]["s"], (decimal)setl["medfee_sumamt"]);
            // Single() proves there is exactly one valid payment row, and its fund payment matches
            // the centre's.
            var saved = Host.Sql($"SELECT * FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}' AND BillType=1 AND ValidFlag=1").Single();
            Assert.Equal((decimal)setl["fund_pay_sumamt"], (decimal)saved["FundPaySumamt"]);
            Assert.Equal("2", (string)saved["AdmType"]);
            Assert.NotEmpty(Host.Sql($"SELECT * FROM BS_MedInsuSettlementDetail WHERE setl_id='{setlId}'"));
            Assert.Equal((decimal)setl["medfee_sumamt"], (decimal)Host.Sql($"SELECT sumamt FROM his_settlement WHERE setl_id='{setlId}' AND valid=1").Single()["sumamt"]);
            // the centre got {data: settlement} and the disease picked in the discharge dialog
            var sent = JObject.Parse((string)Host.Sql($"SELECT input FROM center_txn WHERE infno='2304' AND msgid='{setl["medins_setl_id"]}'")[0]["input"]);
            Assert.Equal(new[] { "data" }, ((JObject)sent["input"]).Properties().Select(p => p.Name));
            Assert.Equal("I20.000", (string)Host.Sql($"SELECT dise_codg FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0]["dise_codg"]);
        }

        [Fact]
        public void Z5C_CancelsTheSettlementAndTheDischarge()
        {
            var adm = Admission();
            string mdtrtId = (string)adm["mdtrt_id"];
            string setlId = (string)InpatientSettlement(adm)["result"]["output"]["setlinfo"]["setl_id"];
            // the HIS sends a settlement the platform does not hold as the newest: nothing is cancelled
            adm["setl_id"] = setlId + "0";
            var mismatch = Host.Call("Settlement", Host.Input("Z5C", new JObject { { "billID", "B1002" } }, new JObject { { "insuAdmObj", adm } }));
            Assert.Equal(-1, (int)mismatch["errorCode"]);
            Assert.Empty(Host.Sql($"SELECT * FROM center_setl WHERE init_setl_id='{setlId}'"));
            // Restore the true id before the real cancel.
            adm["setl_id"] = setlId;

            var reply = Host.Call("Settlement", Host.Input("Z5C", new JObject { { "billID", "B1002" } }, new JObject { { "insuAdmObj", adm } }));

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal("取消结算成功", (string)reply["errorMessage"]);
            Assert.Single(Host.Sql($"SELECT * FROM center_setl WHERE init_setl_id='{setlId}'"));
            Assert.Single(Host.Sql($"SELECT * FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}' AND BillType=-1"));
            Assert.Empty(Host.Sql($"SELECT * FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}' AND ValidFlag=1"));
            Assert.Empty(Host.Sql($"SELECT * FROM his_settlement WHERE setl_id='{setlId}' AND valid=1"));
            var visit = Host.Sql($"SELECT valid, dscg FROM center_mdtrt WHERE mdtrt_id='{mdtrtId}'")[0];
            // The visit stays valid at the centre with its discharge undone, while none of its
            // fees remain valid.
            Assert.Equal(1, (int)visit["valid"]);
            Assert.Equal(0, (int)visit["dscg"]);
            Assert.Empty(Host.Sql($"SELECT * FROM center_fee WHERE mdtrt_id='{mdtrtId}' AND valid=1"));
        }
    }
}
