/*
 * Tests the settlement list screen that AgentFun Print opens. OnScreen starts a user thread that
 * finds the screen, runs the test's actions on it and closes it. Meanwhile the test thread makes
 * the blocking AgentFun call, so AgentFun's reply arrives only after the screen has closed. Before
 * each print, Printer points FASTREPORT_PRINTER_DIR at a fresh folder, and Printed reads the
 * single file printed there. Design answers the report designer by writing and saving a template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport.Design.StandardDesigner;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>AgentFun "Print": the settlement list screen (SettlementChecklist) against the stand-in server.</summary>
    public class PrintTests
    {
        /// <summary>A printer folder of this test (the FastReport stand-in prints there).</summary>
        static string Printer()
        {
            // A new GUID per call gives each print its own folder, so Printed's Single sees only
            // that print; calling Printer again between prints redirects the next one.
            string dir = Path.Combine(Path.GetTempPath(), "printer-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("FASTREPORT_PRINTER_DIR", dir);
            return dir;
        }

        /// <summary>Opens the screen through AgentFun, runs <paramref name="use"/> on it, closes it; returns AgentFun's reply.</summary>
        static JObject OnScreen(Action<Form, DataGridView> use, string interfaceId = "2")
        {
            // An exception on the user thread is kept and rethrown after Join, wrapped with the
            // original as its inner exception, so a failed assertion fails the test.
            Exception error = null;
            var user = new System.Threading.Thread(() =>
            {
                Form form = ScreenUser.Find("SettlementChecklist");
                try { use(form, Ui.Field<DataGridView>(form, "dgvSettlRecord")); }
                catch (Exception ex) { error = ex; }
                // The screen is closed even after a failure, or the AgentFun call would never
                // return.
                ScreenDriver.Do(form, "uiButton2_Click");
            });
            user.Start();
            // Interface 2 is used unless given; the stock tests pass 43.
            JObject reply = Host.Call("AgentFun", TestInput.Of("Print", null, interfaceId));
            user.Join();
            if (error != null) throw new Exception(error.Message, error);
            return reply;
        }

        /// <summary>Queries by settlement ID with the bill type chosen (0 all, 1 settlements, 2 refunds).</summary>
        static void Query(Form form, string setlId, int billType)
        {
            ScreenUser.On(form, () =>
            {
                Ui.Field<Sunny.UI.UITextBox>(form, "tbPatSettlID").Text = setlId;
                Ui.Field<Sunny.UI.UIRadioButtonGroup>(form, "rbgBillType").SelectedIndex = billType;
            });
            // A successful query shows no message.
            Assert.Empty(ScreenDriver.Do(form, "btnQuery_Click_1"));
        }

        /// <summary>Answers the report designer: writes the template, saves it (the message it shows goes to <paramref name="saved"/>), closes the designer.</summary>
        static Action Design(string template, List<string> saved) => () =>
        {
            // The designer gets its report while the window loads; the text is written and saved in one go.
            bool loaded = false;
            // Retries until the designer has its report; setting loaded inside the lambda ends the
            // loop. The edit and save are posted with BeginInvoke to the form's own thread, and
            // the message box the save shows is closed and its text returned.
            while (!loaded)
                Ui.OnForm("DesignForm", f =>
                {
                    var designer = Ui.Field<DesignerControl>(f, "designerControl1");
                    if (loaded = designer.Report != null)
                        f.BeginInvoke(new Action(() => { designer.TemplateText = template; designer.SaveReport(); }));
                });
            saved.Add(Ui.CloseMessageBox());
            Ui.OnForm("DesignForm", f => f.Close());
        };

        /// <summary>
        /// Single fails if the folder holds no printed file or more than one.
        /// </summary>
        static string Printed(string dir) => File.ReadAllText(Directory.GetFiles(dir).Single());

        [Fact]
        public void Print_QueriesARefundDesignsItsListAndPrintsIt()
        {
            // A settlement and its refund at the centre, so querying with bill type 2 lists the
            // refund row alone.
            JObject settled = OutpatientVisit.Settle();
            string setlId = (string)settled["output"]["setlinfo"]["setl_id"];
            OutpatientVisit.Refund(settled);
            string printer = Printer();
            var saved = new List<string>();
            int rows = 0;
            string billType = "";

            JObject reply = OnScreen((form, grid) =>
            {
                Assert.Equal(new[] { "请先查询结算数据!" }, ScreenDriver.Do(form, "btnPrint_Click"));   // before any query
                Query(form, setlId, 2);
                ScreenUser.On(form, () => { rows = grid.RowCount; billType = grid.Rows[0].Cells["BillType"].Value.ToString(); });
                // The designed template uses the patient name and LSumamt fields; saving it stores
                // it as SP14, the template the print then uses.
                Assert.Empty(ScreenDriver.Do(form, "btnDesign_Click", dialogs: Design("<Report><TextObject Text=\"退费 [SettlementInfo.PatientName] [ChinessSummat.LSumamt]\"/></Report>", saved)));
                Assert.Empty(ScreenDriver.Do(form, "btnPrint_Click"));
            });

            // AgentFun answers -100 once the screen is closed this way, even though the prints
            // inside succeeded.
            Assert.Equal(-100, (int)reply["errorCode"]);
            Assert.Equal((1, "-1"), (rows, billType));
            Assert.Contains("保存成功", saved.Single());
            Assert.Contains("退费", (string)Host.Sql("SELECT reportTemplate FROM print_template WHERE fastReportCode='SP14'").Single()["reportTemplate"]);
            // The refund's row prints with a negative sum, -73 here.
            Assert.Contains("退费 张三 -73", Printed(printer));
        }

        [Fact]
        public void Print_WithItsSettlementGiven_PrintsTheOneRecordWithoutOpening()
        {
            string setlId = (string)OutpatientVisit.Settle()["output"]["setlinfo"]["setl_id"];
            // With insuAdmObj carrying a setl_id, AgentFun prints that one settlement without
            // opening the screen, and the centre records one print for it.
            var input = TestInput.Of("Print");
            input["insuAdmObj"] = new JObject { { "setl_id", setlId } };

            JObject reply = Host.Call("AgentFun", input);

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Single(Host.Sql($"SELECT * FROM center_print WHERE setl_id='{setlId}'"));
        }

        [Fact]
        public void CityPrint_DesignsAndPrintsTheCityList()
        {
            JObject setl = (JObject)OutpatientVisit.Settle()["output"]["setlinfo"];
            // paid 31.9 from the account, which holds 968.1 after it
            Host.Sql($"UPDATE BS_MedInsuSettlement SET Balance=968.1, AccountPaySumamt=31.9 WHERE SettlementID='{setl["setl_id"]}'");
            string printer = Printer();
            var saved = new List<string>();

            OnScreen((form, grid) =>
            {
                Query(form, (string)setl["setl_id"], 1);
                ScreenUser.On(form, () => ScreenUser.Select(grid, 0));
                Assert.Empty(ScreenDriver.Do(form, "cityDesignToolStripMenuItem_Click",
                    dialogs: Design("<Report><TextObject Text=\"[SettlementInfo.PatientName] 入院[ChinessSummat.adtime] 结算[ChinessSummat.distime] 病案号[ChinessSummat.medrcdno] 结算前余额[ChinessSummat.BalanceBefore]\"/></Report>", saved)));
                Assert.Empty(ScreenDriver.Do(form, "cityToolStripMenuItem_Click"));
            });

            Assert.Contains("保存成功", saved.Single());
            // The admission date and record number come from the HIS visit; the settlement date is
            // the first ten characters of setl_time.
            Assert.Contains($"张三 入院2024-06-03 结算{((string)setl["setl_time"]).Substring(0, 10)} 病案号MZ1001 结算前余额1000", Printed(printer));
        }

        [Fact]
        public void CityPrint_OfASettlementWhoseVisitTheHisLacks_PrintsWithoutTheRecordNumber()
        {
            // The same settlement booked under a HIS visit (admID 9999) that the HIS does not know.
            string setlId = (string)OutpatientVisit.Settle()["output"]["setlinfo"]["setl_id"];
            // The settlement row is copied without its ID, under a suffixed settlement ID and
            // admID 9999, and posted as a new settlement.
            var row = (JObject)Host.Sql($"SELECT * FROM BS_MedInsuSettlement WHERE SettlementID='{setlId}'")[0];
            row.Remove("ID");
            row["setl_id"] = row["SettlementID"] = setlId + "X";
            row["Adm_Dr"] = row["AdmID"] = 9999;
            Host.Post("insu", "09010051", row);
            string printer = Printer();
            var boxes = new List<string>();
            List<string> fees = null;

            OnScreen((form, grid) =>
            {
                Query(form, setlId + "X", 1);
                ScreenUser.On(form, () => ScreenUser.Select(grid, 0));
                boxes = ScreenDriver.Do(form, "cityToolStripMenuItem_Click");
                fees = ScreenDriver.Do(form, "FYMXToolStripMenuItem_Click");
            });

            // The city list still prints without a message; medrcdno is left blank while the
            // certificate type is still named.
            Assert.Empty(boxes);
            Assert.Equal(new[] { "获取HIS费用失败" }, fees);   // and nothing more is done with the fees it lacks
            string printed = Printed(printer);
            Assert.Contains("SettlementID: " + setlId + "X", printed);
            Assert.Contains("medrcdno:   mdtrtCertType: 居民身份证", printed);
        }

        [Fact]
        public void Print_OnASortedGrid_PrintsTheChosenRecord()
        {
            JObject settled = OutpatientVisit.Settle();
            string setlId = (string)settled["output"]["setlinfo"]["setl_id"];
            OutpatientVisit.Refund(settled);
            string refundPrinter = null, cityPrinter = null;

            OnScreen((form, grid) =>
            {
                Query(form, setlId, 0);
                // the refund first, as a click on the header sorts it: the grid's order is no longer the table's
                ScreenUser.On(form, () => { grid.Sort(grid.Columns["BillType"], ListSortDirection.Ascending); ScreenUser.Select(grid, 0); });
                refundPrinter = Printer();
                // After the ascending sort, index 0 is the refund (-1) and index 1 the settlement;
                // the printed BillType shows which row each handler used.
                Assert.Empty(ScreenDriver.Do(form, "btnPrint_Click"));
                ScreenUser.On(form, () => ScreenUser.Select(grid, 1));
                cityPrinter = Printer();
                Assert.Empty(ScreenDriver.Do(form, "cityToolStripMenuItem_Click"));
            });

            Assert.Contains("BillType: -1", Printed(refundPrinter));
            // The trailing space keeps a longer value from matching.
            Assert.Contains("BillType: 1 ", Printed(cityPrinter));
        }

        [Fact]
        public void StockUploads_SendTheSettlementItsRefundAndItsDrugs()
        {
            // On interface 43, whose stock address and keys are the city stock platform's test ones (JsonHelper.InventoryEncryption.cs).
            JObject settled = OutpatientVisit.Settle("43");
            string setlId = (string)settled["output"]["setlinfo"]["setl_id"];
            // Refund returns the refund's settlement ID, which is needed to find its upload.
            string refundId = OutpatientVisit.Refund(settled, "43");
            var boxes = new Dictionary<string, List<string>>();
            List<string> refused = null;

            OnScreen((form, grid) =>
            {
                Query(form, setlId, 0);
                // the refund first, as a click on the header sorts it: the grid's order is no longer the table's
                ScreenUser.On(form, () => grid.Sort(grid.Columns["BillType"], ListSortDirection.Ascending));
                // The refund's index is looked up rather than assumed, and 1 - refund is then the
                // other row; a refund at 0 gives 1.
                int refund = ScreenUser.On(form, () => grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["BillType"].Value.ToString() == "-1").Index);
                ScreenUser.On(form, () => ScreenUser.Select(grid, 1 - refund));
                boxes["992001"] = ScreenDriver.Do(form, "JXCJSToolStripMenuItem_Click");
                refused = ScreenDriver.Do(form, "SYBJXCTFToolStripMenuItem_Click");   // the settlement itself, not its refund
                ScreenUser.On(form, () => ScreenUser.Select(grid, refund));
                boxes["992002"] = ScreenDriver.Do(form, "SYBJXCTFToolStripMenuItem_Click");
                ScreenUser.On(form, () => ScreenUser.Select(grid, 1 - refund));
                boxes["992004"] = ScreenDriver.Do(form, "FYMXToolStripMenuItem_Click");
            }, "43");

            // Each upload's last message carries the reply JSON after its first brace, and each
            // must have infcode 0.
            Assert.StartsWith("上传成功！！！", boxes["992001"].Single());
            Assert.StartsWith("上传成功+", boxes["992002"].Single());
            Assert.Equal(new[] { "请选择退费负记录！该记录为正交易记录" }, refused);
            // The drug detail upload shows two messages.
            Assert.Equal(2, boxes["992004"].Count);
            foreach (string text in boxes.Values.Select(b => b.Last()))
                Assert.Equal(0, (int)JObject.Parse(text.Substring(text.IndexOf('{')))["infcode"]);
            // In ID order the rows show the three uploads as they were made. The refund's upload
            // names the settlement as init_setl_id, and the drug upload counts two drugs.
            JArray sent = Host.Sql($"SELECT infno, setl_id, init_setl_id, drug_cnt FROM jxc_report WHERE setl_id IN ('{setlId}','{refundId}') ORDER BY ID");
            Assert.Equal(new[] { "992001", "992002", "992004" }, sent.Select(r => (string)r["infno"]));
            Assert.Equal(new[] { setlId, refundId, setlId }, sent.Select(r => (string)r["setl_id"]));
            Assert.Equal(setlId, (string)sent[1]["init_setl_id"]);
            Assert.Equal(2, (int)sent[2]["drug_cnt"]);
        }
    }
}
