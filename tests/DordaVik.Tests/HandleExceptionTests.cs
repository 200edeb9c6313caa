/*
 * Drives the exception screen from start to finish. Each test first books real settlements through
 * Host.Call, with Answer handling the dialogs that call opens. It then opens the screen with
 * ScreenDriver.Open, fills fields inside ScreenDriver.On and fires click handlers with
 * ScreenDriver.Do, whose returned list holds the messages the screen showed. Results are checked
 * both on the screen's grids and, through Host.Sql, in the centre's tables and the platform's
 * BS_MedInsu tables. Answer must start before the call that opens the dialogs, so its thread can
 * answer them while the call waits, and must be waited on afterwards.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>The exception screen (AgentFun Exception) against the stand-in: settlements and their reversal (2601), the inpatient cancel, the transaction log, a typed function, outpatient registrations.</summary>
    public class HandleExceptionTests
    {
        /// <summary>
        /// Runs on a pool thread so the test thread stays free for the blocking call. Steps are
        /// taken strictly in order: each waits for the named form through Ui.OnForm and acts on it.
        /// A false result is reported with the form's name, and that failure surfaces when the
        /// caller waits on the task.
        /// </summary>
        static Task Answer(params (string form, Action<Form> act)[] steps) => Task.Run(() =>
        {
            foreach (var (form, act) in steps)
                Assert.True(Ui.OnForm(form, act), form + " did not open");
        });

        static void Ok(Form f) => Ui.Field<Button>(f, "btnOK").PerformClick();

        /// <summary>
        /// Picks the first entry of the dblkcbxDisease list before confirming; registration dialogs
        /// that ask for a disease are answered this way.
        /// </summary>
        static void PickDisease(Form f)
        {
            Ui.Field<ComboBox>(f, "dblkcbxDisease").SelectedIndex = 0;
            Ok(f);
        }

        /// <summary>M5 for 张三 (admID 1001): registration, fees and settlement; returns setlinfo.</summary>
        static JToken OutpatientSettlement()
        {
            // During M5 the dialogs come in this order: insurance info is confirmed, a message box
            // is closed, registration gets a disease, and the settlement summary is confirmed.
            var dialogs = Answer(("PatientInsuInfo", Ok), ("MessageBoxForm", f => f.Close()), ("OutpatientRegistration", PickDisease), ("SettlementInfo", Ok));
            var reply = Host.Call("Settlement", Host.Input("M5", new JObject { { "admID", "1001" }, { "recordID", "R1001" }, { "billID", "B1001" } }));
            dialogs.Wait();
            Assert.Equal(0, (int)reply["errorCode"]);
            return reply["result"]["output"]["setlinfo"];
        }

        /// <summary>李四 (admID 1002) admitted (Z2), his fees uploaded (Z3) and settled at discharge (Z5); returns setlinfo.</summary>
        static JToken InpatientSettlement()
        {
            // One insurance record serves both as the only insuinfo entry and as selectedInsuInfo,
            // so Z2 has exactly one policy to work with.
            var insu = new JObject { { "insutype", "310" }, { "insuplc_admdvs", "420106" }, { "psn_type", "11" }, { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", "420106195611030022" } };
            var patientInfo = new JObject {
                { "output", new JObject {
                    { "baseinfo", new JObject { { "psn_no", "42010000000000000002" }, { "psn_name", "李四" }, { "psn_cert_type", "01" }, { "certno", "420106195611030022" } } },
                    { "insuinfo", new JArray { insu } }, { "idetinfo", new JArray() } } },
                { "selectedInsuInfo", insu }, { "selectedIdInfo", new JObject() } };
            // Z2 opens only the registration dialog, which is confirmed as it stands.
            var dialogs = Answer(("OutpatientRegistration", Ok));
            Assert.Equal(0, (int)Host.Call("Register", Host.Input("Z2", new JObject { { "admID", "1002" }, { "billID", "B1002" }, { "patientInfo", patientInfo } }))["errorCode"]);
            dialogs.Wait();
            // This visit object is what Z3 and Z5 read as insuAdmObj. Its mdtrt_id is fetched
            // through Host.Post after Z2 instead of being built here, so it matches the visit Z2
            // registered.
            var adm = new JObject { { "admID", "1002" }, { "psn_no", "42010000000000000002" }, { "insuplc_admdvs", "420106" }, { "psn_name", "李四" },
                                    { "mdtrt_id", (string)Host.Post("his", "05110042", new JObject { { "admID", "1002" } })["result"]["mdtrtId"] },
                                    { "disDateTime", "2024-06-10 09:00:00" } };
            var extra = new JObject { { "insuAdmObj", adm } };
            // Fees must be uploaded before Z5; the discharge settlement is given the same
            // insuAdmObj.
            Assert.Equal(0, (int)Host.Call("FeeUpload", Host.Input("Z3", new JObject { { "billID", "B1002" } }, extra))["errorCode"]);
            dialogs = Answer(("OutpatientRegistration", PickDisease), ("SettlementInfo", Ok));
            var reply = Host.Call("Settlement", Host.Input("Z5", new JObject { { "billID", "B1002" } }, extra));
            dialogs.Wait();
            Assert.Equal(0, (int)reply["errorCode"]);
            return reply["result"]["output"]["setlinfo"];
        }

        /// <summary>
        /// Assigning through Control lets any kind of input box be filled by its field name.
        /// </summary>
        static void Text(Form f, string box, string text) => Ui.Field<Control>(f, box).Text = text;

        /// <summary>
        /// Setting CurrentCell to a row's first cell makes that row the grid's chosen one; First
        /// throws when no row matches, which fails the test.
        /// </summary>
        static void Select(DataGridView grid, Func<DataGridViewRow, bool> which) =>
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().First(which).Cells[0];

        /// <summary>The centre's refund of a settlement, and the settlement's rows on the platform.</summary>
        static JToken Refund(string setlId) => Host.Sql($"SELECT * FROM center_setl WHERE init_setl_id='{setlId}'").Single();

        /// <summary>
        /// Refund's Single fails unless the settlement has exactly one refund at the centre.
        /// Platform lists the settlement's rows in ID order, so the original (BillType 1) comes
        /// before its cancellation (BillType -1).
        /// </summary>
        static JArray Platform(string setlId) => Host.Sql($"SELECT BillType, ValidFlag, CancelSettlementID FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}' ORDER BY ID");

        [Fact]
        public void QuerySettlements_And_ReverseBySettlement_UndoItAtTheCentreAndOnThePlatform()
        {
            var setl = OutpatientSettlement();
            string setlId = (string)setl["setl_id"];
            ScreenDriver.Open("Exception", "HandleException", f =>
            {
                var grid = Ui.Field<DataGridView>(f, "dgvSettlRecord");
                ScreenDriver.On(f, () => { Text(f, "tbName", "张三"); Text(f, "tbPatSettlID", setlId); });
                Assert.Equal(2, ScreenDriver.Do(f, "btnQuerySettleRec_Click").Count);   // the reply and its rows, shown as they come
                // Filtering by name and settlement ID leaves exactly one row, read as
                // SettlementID|name|MdtrtID.
                Assert.Equal(new[] { $"{setlId}|张三|{setl["mdtrt_id"]}" }, ScreenDriver.Rows(grid, "SettlementID", "PatientName", "MdtrtID"));

                ScreenDriver.On(f, () => Select(grid, r => true));
                var sent = JObject.Parse(Assert.Single(ScreenDriver.Do(f, "btnReverseBySettl_Click")));   // the 2601 input, shown before it goes
                // The reversal input names the original transaction 2207 and the settlement's
                // person number.
                Assert.Equal("2207", (string)sent["data"]["oinfno"]);
                Assert.Equal((string)setl["psn_no"], (string)sent["data"]["psn_no"]);

                // Index 2 of the bill type group lists refunds, so after the reversal the same
                // settlement ID comes back as a refund row.
                ScreenDriver.On(f, () => Ui.Field<UIRadioButtonGroup>(f, "rbgBillType").SelectedIndex = 2);
                ScreenDriver.Do(f, "btnQuerySettleRec_Click");
                Assert.Equal(new[] { setlId }, ScreenDriver.Rows(grid, "SettlementID"));   // the refund row
            });
            // At the centre the refund mirrors the settlement: its medfee_sumamt is the original's
            // negated, so 73 becomes -73.
            Assert.Equal(-(decimal)setl["medfee_sumamt"], (decimal)Refund(setlId)["medfee_sumamt"]);
            // Platform rows read BillType|ValidFlag|CancelSettlementID. The original 1 and its
            // cancel row -1 are both marked 0, and on this path CancelSettlementID is left empty.
            Assert.Equal("1|0|;-1|0|", string.Join(";", Platform(setlId).Select(r => string.Join("|", r.Values()))));
        }

        [Fact]
        public void ReverseBySettlement_OfTheRowChosenInTheSortedList_AndWithNoRowListed_AsksForOne()
        {
            // Two settlements for the same visit give the patient several rows, so the chosen one
            // has to be found by its ID.
            OutpatientSettlement();
            string newest = (string)OutpatientSettlement()["setl_id"];
            ScreenDriver.Open("Exception", "HandleException", f =>
            {
                var grid = Ui.Field<DataGridView>(f, "dgvSettlRecord");
                // Before any query, every action refuses with a prompt instead of acting. The two
                // settlement actions ask for a settlement record, and the log reversal asks for a
                // log entry.
                foreach (string handler in new[] { "btnReverseBySettl_Click", "btCancleSettl_Click" })
                    Assert.Equal(new[] { "请先查询并选择结算记录！" }, ScreenDriver.Do(f, handler));
                Assert.Equal(new[] { "请先查询并选择交易日志！" }, ScreenDriver.Do(f, "btnReverseByLog_Click"));

                // the user sorts 张三's settlements by settlement number, newest first, and reverses the newest
                // (other tests' settlements of 张三 may stand above it)
                ScreenDriver.On(f, () => Text(f, "tbName", "张三"));
                ScreenDriver.Do(f, "btnQuerySettleRec_Click");
                // Sorting first checks that the handler reverses the row the user picked, not the
                // row at the same index in the underlying table.
                ScreenDriver.On(f, () => { grid.Sort(grid.Columns["SettlementID"], ListSortDirection.Descending); Select(grid, r => r.Cells["SettlementID"].Value.ToString() == newest); });
                ScreenDriver.Do(f, "btnReverseBySettl_Click");
            });
            // Refund's Single fails unless the newest settlement got exactly one refund at the
            // centre.
            Assert.NotNull(Refund(newest));
        }

        [Fact]
        public void CancelInpatientSettlement_CancelsAtTheCentreOnThePlatformAndTheDischarge()
        {
            var setl = InpatientSettlement();
            string setlId = (string)setl["setl_id"];
            ScreenDriver.Open("Exception", "HandleException", f =>
            {
                var grid = Ui.Field<DataGridView>(f, "dgvSettlRecord");
                ScreenDriver.On(f, () => { Text(f, "tbName", "李四"); Text(f, "tbPatSettlID", setlId); Ui.Field<UIRadioButtonGroup>(f, "rbgAdmType").SelectedIndex = 2; });
                ScreenDriver.Do(f, "btnQuerySettleRec_Click");
                ScreenDriver.On(f, () => Select(grid, r => true));
                // The handler's own trace values come first, with no failure text after them; the
                // two 420106 values match the insured place given at registration.
                Assert.Equal(new[] { "111", "420106", "420106" }, ScreenDriver.Do(f, "btCancleSettl_Click"));   // its own traces, then no failure
            });
            string refundId = (string)Refund(setlId)["setl_id"];
            // Unlike reversal by settlement, the cancel writes the centre's refund ID into
            // CancelSettlementID on both rows. A refund R gives '1|0|R;-1|0|R'.
            Assert.Equal($"1|0|{refundId};-1|0|{refundId}", string.Join(";", Platform(setlId).Select(r => string.Join("|", r.Values()))));
            // A dscg of 0 shows the discharge itself was undone at the centre, not just the
            // settlement.
            Assert.Equal(0, (int)Host.Sql($"SELECT dscg FROM center_mdtrt WHERE mdtrt_id='{setl["mdtrt_id"]}'")[0]["dscg"]);   // 2405
        }

        [Fact]
        public void QueryLog_And_ReverseByLogRow_UndoTheLoggedSettlement()
        {
            var setl = OutpatientSettlement();
            string setlId = (string)setl["setl_id"], psnNo = (string)setl["psn_no"];
            // The platform keeps the message ID of the settlement call; that ID ties a log row to
            // this settlement.
            string msgid = (string)Host.Sql($"SELECT MSGID FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}'")[0]["MSGID"];
            ScreenDriver.Open("Exception", "HandleException", f =>
            {
                var grid = Ui.Field<DataGridView>(f, "dgvLog");
                ScreenDriver.On(f, () => { Text(f, "tbPsnNO", psnNo); Text(f, "tbTransNO", "2207"); });
                // A successful log query shows no message, so the results are read from the grid
                // instead.
                Assert.Empty(ScreenDriver.Do(f, "btnQueryLog_Click"));
                string[] rows = ScreenDriver.Rows(grid, "msgid", "infno", "psn_no", "insuplc_admdvs");
                // Other tests may have logged more 2207 rows for this person. So one row must
                // carry this MSGID and admdvs 420102, and every row must match the typed filters.
                Assert.Contains($"{msgid}|2207|{psnNo}|420102", rows);
                Assert.All(rows, r => Assert.Contains($"|2207|{psnNo}|", r));

                ScreenDriver.On(f, () => Select(grid, r => (string)r.Cells[0].Value == msgid));
                Assert.Equal(new[] { "冲正成功" }, ScreenDriver.Do(f, "btnReverseByLog_Click"));
            });
            Assert.Equal(-(decimal)setl["medfee_sumamt"], (decimal)Refund(setlId)["medfee_sumamt"]);
            // The newest 2601 at the centre is the one just sent. Its omsgid points at the logged
            // settlement, and its insured place is taken from the log row.
            var sent = JObject.Parse((string)Host.Sql("SELECT input FROM center_txn WHERE infno='2601' ORDER BY ID DESC")[0]["input"]);
            Assert.Equal(msgid, (string)sent["input"]["data"]["omsgid"]);
            Assert.Equal("420102", (string)sent["insuplc_admdvs"]);
        }

        [Fact]
        public void TypedFunction_IsSentWithItsJsonAndTheReplyShown()
        {
            ScreenDriver.Open("Exception", "HandleException", f =>
            {
                // without a function number: 2601 with the sample JSON, refused by the centre
                ScreenDriver.Do(f, "btPatInfo_ex_Click");
                // The centre's refusal reaches the user only as this message.
                Assert.Equal(new[] { "调用失败：原交易[H00000000000202201010000000001]不存在" }, ScreenDriver.Do(f, "btnPatInfoShow_Click"));

                ScreenDriver.On(f, () =>
                {
                    // Checking Chk_DealNo makes the typed 1101 the function called, with the typed
                    // insured place and the JSON input.
                    Ui.Field<UICheckBox>(f, "Chk_DealNo").Checked = true;
                    Text(f, "tb_DealNo", "1101");
                    Text(f, "tbCBD_Hand", "420102");
                    Text(f, "rtbInparam", new JObject { { "data", new JObject { { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", "420102198005120011" }, { "psn_name", "张三" } } } }.ToString());
                });
                Assert.Equal(new[] { "调用成功！：" }, ScreenDriver.Do(f, "btnPatInfoShow_Click"));
                // The reply appears as JSON in rtbOutparam. Its inf_refmsgid is the message ID the
                // centre logged, which finds the exact request that was sent.
                var reply = JObject.Parse(Ui.Field<Control>(f, "rtbOutparam").Text);
                Assert.Equal("42010000000000000001", (string)reply["output"]["baseinfo"]["psn_no"]);
                var sent = JObject.Parse((string)Host.Sql($"SELECT input FROM center_txn WHERE msgid='{reply["inf_refmsgid"]}'")[0]["input"]);
                Assert.Equal("1101", (string)sent["infno"]);
                Assert.Equal("420102", (string)sent["insuplc_admdvs"]);
            });
        }

        [Fact]
        public void QueryOutpatientRegistrations_ListsTheVisitRegisteredWithTheSettlement()
        {
            var setl = OutpatientSettlement();
            ScreenDriver.Open("Exception", "HandleException", f =>
            {
                // Registration ID and person number both come from the settlement, so the query
                // should find only that visit.
                ScreenDriver.On(f, () => { Text(f, "tbOutPatRegID", (string)setl["mdtrt_id"]); Text(f, "tbOutPatPsnNO", (string)setl["psn_no"]); });
                Assert.Empty(ScreenDriver.Do(f, "btnQueryOutPatReg_Click"));
                // Exactly one row is expected: the registration made during OutpatientSettlement,
                // with the values it was registered with.
                Assert.Equal(new[] { $"1001|张三|{setl["psn_no"]}|{setl["mdtrt_id"]}|310|11|1" },
                    ScreenDriver.Rows(Ui.Field<DataGridView>(f, "dgvOutPatReg"), "AdmID", "Pat_Name", "PersonalNO", "InsuRegID", "InsuType", "med_type", "RegState"));
            });
        }
    }
}
