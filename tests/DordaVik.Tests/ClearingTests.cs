/*
 * Runs the CheckAndClearing screen the way a user would. OnScreen calls Init, opens the form on an
 * STA thread and runs the test body there, while a background thread closes every message box and
 * queues its text for Drain. The handlers are private, so Click invokes them by name with the form
 * as sender, and controls are reached through Ui.Field. Test data is made by posting 2201, 2204
 * and 2207 to the centre and storing the result on the platform through 09010051, or by storing a
 * settlement the centre never saw. Assertions read the grids and logs on the screen, the drained
 * box texts, and the centre's tables through Host.Sql, where LastSent and LastReply give the
 * newest envelope and reply of a function.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DordaVik.Forms;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// The CheckAndClearing screen (Clearing): its handlers driven as a user would, against the
    /// stand-in server. Each test settles in a clearing organ of its own, so what one test stores
    /// does not show in another's groups. On interface 1 the screen takes as local the settlements
    /// of insured areas 539900 and 530100 and as other-place all others, so local settlements are
    /// stored with one of those areas.
    /// </summary>
    public class ClearingTests
    {
        /// <summary>
        /// Zhang and Wang are person numbers; Local and Local2 are the insured areas the screen
        /// counts as local on interface 1.
        /// </summary>
        const string Zhang = "42010000000000000001", Wang = "42990000000000000003", Local = "539900", Local2 = "530100";
        /// <summary>
        /// Today's date as yyyy-MM-dd, the form used in the centre's query times below.
        /// </summary>
        static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>Init, opens the screen, runs act on its thread with every message box answered.</summary>
        static void OnScreen(Action<Clearing, ConcurrentQueue<string>> act)
        {
            // Init sets the globals the form reads, so it runs before the form is created.
            var init = Host.Call("Init", Host.Input("Init"));
            Assert.Equal(0, (int)init["errorCode"]);
            var boxes = new ConcurrentQueue<string>();
            bool done = false;
            // The closer polls with a 200 ms wait and ignores empty results, which mean no box was
            // open; it loops until done is set.
            var closer = new Thread(() => { while (!done) { string s = Ui.CloseMessageBox(200); if (s != "") boxes.Enqueue(s); } }) { IsBackground = true };
            closer.Start();
            try
            {
                // RunSta runs the body on a single-threaded apartment thread, which WinForms forms
                // and dialogs need.
                Ui.RunSta(() =>
                {
                    // The using block disposes the form when the body ends, before the closer is
                    // stopped.
                    using (var f = new Clearing())
                    {
                        f.Show();
                        act(f, boxes);
                    }
                });
            }
            finally
            {
                // done is set only after the body has finished, so boxes raised by the last
                // handler are still closed; Join waits out the closer's current poll.
                done = true;
                closer.Join();
            }
        }

        /// <summary>
        /// Handlers are non-public instance methods taking sender and EventArgs; the form is the
        /// sender, and EventArgs.Empty is used when no args are given.
        /// </summary>
        static void Click(Clearing f, string handler, EventArgs e = null) =>
            typeof(Clearing).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, e ?? EventArgs.Empty });

        static T C<T>(Clearing f, string name) => Ui.Field<T>(f, name);

        static void Tab(Clearing f, string page) => C<TabControl>(f, "tcClearing").SelectedTab = C<TabPage>(f, page);

        /// <summary>Ticks item i of a check box group, or picks item i of a radio button group.</summary>
        static void Pick(Clearing f, string group, int i, bool on = true)
        {
            // A group keeps its items inside its first child control, so item i is
            // Controls[0].Controls[i].
            Control item = C<Control>(f, group).Controls[0].Controls[i];
            // A check box is ticked or cleared; any other item is cast to RadioButton, and on
            // false clears it.
            if (item is CheckBox box) box.Checked = on;
            else ((RadioButton)item).Checked = on;
        }

        static void Period(Clearing f, string start, string end)
        {
            C<DateTimePicker>(f, start).Value = DateTime.Today;
            // The period runs from today's midnight to 23:59:59.
            C<DateTimePicker>(f, end).Value = DateTime.Today.AddDays(1).AddSeconds(-1);
        }

        static DataTable Shown(Clearing f, string grid) => (DataTable)C<DataGridView>(f, grid).DataSource;

        /// <summary>Makes the row of <paramref name="grid"/> whose <paramref name="column"/> is <paramref name="value"/> the current row.</summary>
        static void Select(Clearing f, string grid, string column, string value)
        {
            var dgv = C<DataGridView>(f, grid);
            // Rows are matched through their bound DataRowView, so the lookup finds the data value
            // whatever the grid's sort order.
            DataGridViewRow row = dgv.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((DataRowView)r.DataBoundItem)[column].ToString() == value);
            Assert.True(row != null, value + " not shown in " + grid);
            // Making the row's first visible cell current selects the row; a hidden cell cannot be
            // made current.
            dgv.CurrentCell = row.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        }

        /// <summary>Sorts <paramref name="grid"/> by <paramref name="column"/>, descending, as a click on its header does.</summary>
        static void Sort(Clearing f, string grid, string column)
        {
            var dgv = C<DataGridView>(f, grid);
            // Sorting reorders the grid's view but not the bound table, so row positions in the
            // grid and in the table no longer agree.
            dgv.Sort(dgv.Columns[column], ListSortDirection.Descending);
        }

        static string Drain(ConcurrentQueue<string> boxes)
        {
            // The pause gives the closer time to dismiss boxes the last handler raised before the
            // queue is read.
            Thread.Sleep(400);
            var all = new StringBuilder();
            while (boxes.TryDequeue(out string s)) all.Append(s).Append('\n');
            return all.ToString();
        }

        /// <summary>Posts one call to the stand-in centre as the centre client does.</summary>
        static JObject Centre(string infno, JObject input, string area)
        {
            // A msgid from the clock's ticks keeps each envelope's id distinct within a run.
            var env = new JObject { { "infno", infno }, { "msgid", "T" + DateTime.Now.Ticks }, { "insuplc_admdvs", area },
                { "fixmedins_code", Global.inf.hospitalNO }, { "input", input } };
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                // The function number is sent in an infno header as well as in the body.
                web.Headers["infno"] = infno;
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                var reply = JObject.Parse(web.UploadString(Host.Server + "/center", env.ToString()));
                // A nonzero infcode fails the test, with the whole reply shown.
                Assert.True((int)reply["infcode"] == 0, reply.ToString());
                return reply;
            }
        }

        /// <summary>
        /// An outpatient visit settled at the centre (2201, 2204, 2207) for the insured area
        /// <paramref name="area"/>, stored on the platform as the plug-in stores a settlement
        /// (09010051) unless <paramref name="store"/> is false, with <paramref name="insured"/> (else the
        /// clearing organ) as its insured area; returns the centre's setlinfo.
        /// </summary>
        static JObject Settle(string psnNo, string area, bool store = true, string insured = null)
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            var visit = new JObject { { "psn_no", psnNo }, { "insutype", "310" }, { "med_type", "11" }, { "insuplc_admdvs", area }, { "begntime", now } };
            // 2201 opens the visit and returns its mdtrt_id, which 2204 and 2207 need.
            string mdtrt = (string)Centre("2201", new JObject { { "data", visit } }, area)["output"]["data"]["mdtrt_id"];
            // One fee of 2 × 12.5 = 25.
            Centre("2204", new JObject { { "feedetail", new JArray { new JObject { { "feedetl_sn", "1" }, { "mdtrt_id", mdtrt }, { "psn_no", psnNo },
                { "med_list_codg", "XJ01CAA040A001010100000" }, { "cnt", 2 }, { "pric", 12.5 }, { "det_item_fee_sumamt", 25 }, { "chrg_bchno", "1" },
                { "fee_ocur_time", now } } } } }, area);
            // 2207 settles with the personal account used (acct_used_flag 1) and returns setlinfo.
            var setl = (JObject)Centre("2207", new JObject { { "data", new JObject { { "mdtrt_id", mdtrt }, { "psn_no", psnNo }, { "insutype", "310" },
                { "med_type", "11" }, { "acct_used_flag", "1" } } } }, area)["output"]["setlinfo"];
            if (store) Store(setl, insured);
            return setl;
        }

        /// <summary>Stores a settlement on the platform as MIIrisServices.saveSettlement does.</summary>
        static void Store(JObject setl, string insured = null)
        {
            // The clone keeps the returned setlinfo unchanged while platform columns are merged
            // into the stored row.
            var row = (JObject)setl.DeepClone();
            // insuplc_admdvs is the insured area given, or else the settlement's clr_optins; this
            // value decides whether the screen takes the row as local or other-place.
            row.Merge(new JObject { { "HospitalDr", Global.inf.hospitalDr }, { "interfaceDr", Global.inf.interfaceDr }, { "admID", "9" }, { "ValidFlag", 1 },
                { "BillType", 1 }, { "admType", "1" }, { "insuplc_admdvs", insured ?? setl["clr_optins"] }, { "OccurTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") } });
            Assert.Equal("0", (string)Host.Post("insu", "09010051", row)["errorCode"]);
        }

        /// <summary>A settlement the platform holds and the centre does not know.</summary>
        static JObject LocalOnly(string psnNo, string area, string insured = null)
        {
            // Tick-based ids give a settlement and visit the centre has never seen.
            var setl = new JObject { { "setl_id", "L" + DateTime.Now.Ticks }, { "mdtrt_id", "M" + DateTime.Now.Ticks }, { "psn_no", psnNo }, { "psn_name", "本地" },
                { "insutype", "310" }, { "med_type", "11" }, { "clr_optins", area }, { "clr_type", "11" }, { "setl_time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") },
                { "medfee_sumamt", 40 }, { "fund_pay_sumamt", 24 }, { "acct_pay", 16 }, { "psn_cash_pay", 0 } };
            Store(setl, insured);
            return setl;
        }

        /// <summary>
        /// ORDER BY ID DESC LIMIT 1 returns the newest envelope of the function.
        /// </summary>
        static JObject LastSent(string infno) =>
            JObject.Parse((string)Host.Sql("SELECT input FROM center_txn WHERE infno='" + infno + "' ORDER BY ID DESC LIMIT 1")[0]["input"]);

        static JObject LastReply(string infno) =>
            JObject.Parse((string)Host.Sql("SELECT output FROM center_txn WHERE infno='" + infno + "' ORDER BY ID DESC LIMIT 1")[0]["output"]);

        static decimal Sum(params JObject[] setls) => setls.Sum(s => (decimal)s["medfee_sumamt"]);

        [Fact]
        public void Summary_GroupsTheSettlementsAndShowsTheDetailsOfAGroup()
        {
            OnScreen((f, boxes) =>
            {
                // Both settlements share clearing organ 420117 but have different local insured
                // areas, so the grouping below folds them into one summary row.
                JObject a = Settle(Zhang, "420117", insured: Local), b = Settle(Zhang, "420117", insured: Local2);
                Period(f, "dpST", "dpED");
                C<ComboBox>(f, "cbxInterface").SelectedIndex = -1; // no interface chosen: all interfaces of the hospital
                // Ticking items 1 to 3 gives a summary grouped as the row checked below shows: by
                // insutype, clr_type and setl_optins.
                foreach (int group in new[] { 1, 2, 3 }) Pick(f, "cbgGroupSet", group);
                // The organ filter limits the summary to this test's settlements.
                C<TextBox>(f, "tbSettlOption").Text = "420117";

                Click(f, "Btn_Query_Click");
                DataRow sum = Shown(f, "dgvSettlSummary").Rows.Cast<DataRow>().Single();
                Assert.Equal(("310", "11", "420117", "2"), (sum["insutype"].ToString(), sum["clr_type"].ToString(), sum["setl_optins"].ToString(), sum["fixmedins_setl_cnt"].ToString()));
                Assert.Equal(Sum(a, b), Convert.ToDecimal(sum["medfee_sumamt"]));
                Assert.Equal((decimal)a["acct_pay"] + (decimal)b["acct_pay"], Convert.ToDecimal(sum["acct_pay"]));

                Select(f, "dgvSettlSummary", "setl_optins", "420117");
                // Double-clicking a summary cell lists that group's settlements in dgvHisSettlRec.
                Click(f, "dgvSettlSummary_CellDoubleClick", new DataGridViewCellEventArgs(0, 0));
                DataTable detail = Shown(f, "dgvHisSettlRec");
                Assert.Equal(new[] { (string)a["setl_id"], (string)b["setl_id"] }, detail.Rows.Cast<DataRow>().Select(r => r["SettlementID"].ToString()).OrderBy(x => x));

                Select(f, "dgvHisSettlRec", "SettlementID", (string)b["setl_id"]);
                // The menu item shows the selected settlement's details in a box, with its account
                // pay written with at most two decimals.
                Click(f, "toolStripMenuItem1_Click");
                Assert.Contains(((decimal)b["acct_pay"]).ToString("0.##"), Drain(boxes));
            });
        }

        [Fact]
        public void DetailCheck_UploadsTheHospitalsRowsAndShowsTheCentresResult()
        {
            OnScreen((f, boxes) =>
            {
                // a and b are known to the centre; local is stored but unknown to the centre;
                // centreOnly below is settled at the centre but never stored.
                JObject a = Settle(Zhang, "420116", insured: Local), b = Settle(Zhang, "420116", insured: Local), local = LocalOnly(Zhang, "420116", Local);
                string centreOnly = (string)Settle(Zhang, "420116", store: false)["setl_id"];
                Period(f, "dpST", "dpED");
                foreach (int group in new[] { 1, 2, 3 }) Pick(f, "cbgGroupSet", group);
                C<TextBox>(f, "tbSettlOption").Text = "420116";
                Click(f, "Btn_Query_Click");
                Select(f, "dgvSettlSummary", "setl_optins", "420116");

                // The single check uploads the hospital's rows as a zip with an 18-digit name,
                // keeps a copy under Download, and fills the centre grid with per-settlement
                // results; no box appears on success.
                Click(f, "tsmCheckDetail_Single_Click");
                string shown = Drain(boxes);
                Assert.True(shown == "", shown);
                var sent = Host.Sql("SELECT filename FROM center_file ORDER BY ID DESC LIMIT 2");
                // sent[1] is the second-newest file, which is the upload with the digit name.
                Assert.Matches(@"^\d{18}\.zip$", (string)sent[1]["filename"]);
                Assert.True(File.Exists(Path.Combine(Global.currentDirectory, "Download", (string)sent[1]["filename"])));
                DataTable centre = Shown(f, "dgvCenterSettlRec");
                string Result(string setlId) => centre.Rows.Cast<DataRow>().Single(r => r["setl_id"].ToString() == setlId)["stmt_rslt"].ToString();
                // stmt_rslt 0 marks a settlement on which both sides agree.
                Assert.Equal(("0", "0"), (Result((string)a["setl_id"]), Result((string)b["setl_id"])));

                // The comparison logs each settlement that one side lacks and sets the centre-only
                // one's result to 1; matched settlements are not logged.
                Click(f, "tsmAICheck_Click");
                string log = C<RichTextBox>(f, "rtbCheckDetailLog").Text;
                Assert.Contains("HIS结算ID:" + local["setl_id"] + "在中心明细中未找到数据", log);
                Assert.Contains("中心结算ID:" + centreOnly + "在HIS明细中未找到数据", log);
                Assert.Equal("1", Result(centreOnly));
                Assert.DoesNotContain((string)a["setl_id"], log);

                // the centre's result file, unzipped by the check, read again by 导入 from the path typed in tbTmp
                string zip = (string)LastReply("3202")["output"]["fileinfo"]["filename"];
                // The zip name without its first character and the four characters of .zip is part
                // of the extracted folder's path, which picks out this check's result.txt.
                C<TextBox>(f, "tbTmp").Text = Directory.GetFiles(Path.Combine(Environment.CurrentDirectory, "Download"), "result.txt", SearchOption.AllDirectories)
                    .Single(p => p.Contains(zip.Substring(1, zip.Length - 5)));
                // Emptying the grid first proves that the import refills it.
                C<DataGridView>(f, "dgvCenterSettlRec").DataSource = null;
                Click(f, "tsmImport_Click");
                Assert.Equal(centre.Rows.Cast<DataRow>().Select(r => r["setl_id"].ToString()), Shown(f, "dgvCenterSettlRec").Rows.Cast<DataRow>().Select(r => r["setl_id"].ToString()));
            });
        }

        [Fact]
        public void LocalClearing_AppliesAndKeepsARecordWhichListsAndRevokes()
        {
            OnScreen((f, boxes) =>
            {
                JObject a = Settle(Zhang, "420114", insured: Local), b = Settle(Zhang, "420114", insured: Local);
                Tab(f, "tpClearing");
                Period(f, "dpST_2", "dpED_2");
                // A different organ gives an empty summary, which shows the filter is applied.
                C<TextBox>(f, "tbSettlOption_2").Text = "420110";
                Click(f, "btnQueryClrSum_Click");
                Assert.Empty(Shown(f, "dgvClearingSum").Rows);
                C<TextBox>(f, "tbSettlOption_2").Text = "420114";
                Click(f, "btnQueryClrSum_Click");
                DataRow sum = Shown(f, "dgvClearingSum").Rows.Cast<DataRow>().Single();
                // psntime 2 is the two settlements of the group.
                Assert.Equal(("2", "420114", "310", "11", "11"), (sum["psntime"].ToString(), sum["setl_optins"].ToString(), sum["insutype"].ToString(),
                    sum["med_type"].ToString(), sum["clr_type"].ToString()));
                decimal fund = (decimal)a["fund_pay_sumamt"] + (decimal)b["fund_pay_sumamt"];
                Assert.Equal(fund, Convert.ToDecimal(sum["fund_pay_sumamt"]));

                Select(f, "dgvClearingSum", "setl_optins", "420114");
                // Local clearing applies the selected row at the centre and keeps a record,
                // InsuBusinessID 3202a, holding the fund sum and the person count.
                Click(f, "tmsClearing_2_Click");
                Assert.EndsWith("本地清算成功\n", Drain(boxes));
                JToken rec = Host.Sql("SELECT * FROM BS_MedInsuClearingRecord WHERE InsuBusinessID='3202a' ORDER BY ID DESC LIMIT 1")[0];
                Assert.Equal((fund, "2", 1), ((decimal)rec["FundPay"], (string)rec["PersonTime"], (int)rec["ValidFlag"]));
                // Applied lists the valid flag of each centre clearing for the organ, oldest
                // first, one entry per application.
                string Applied() => string.Join(",", Host.Sql("SELECT valid FROM center_clr WHERE setl_optins='420114' ORDER BY ID").Select(r => (string)r["valid"]));
                Assert.Equal("1", Applied());

                Tab(f, "tpClearingRec");
                Period(f, "dpST_3", "dpED_3");
                Click(f, "btnQueryClearing_Click");
                Select(f, "dgvClearingData", "ApplyID", (string)rec["ApplyID"]);
                // Revoking from the record sets the centre clearing to 0 and the local record's
                // ValidFlag to −1.
                Click(f, "btnCancleClearing_Click");
                Assert.Equal("撤销清算成功\n", Drain(boxes));
                Assert.Equal("0", Applied());
                Assert.Equal(-1, (int)Host.Sql("SELECT ValidFlag FROM BS_MedInsuClearingRecord WHERE ApplyID='" + rec["ApplyID"] + "'")[0]["ValidFlag"]);

                // cleared again, then revoked from the summary row
                Tab(f, "tpClearing");
                // The summary row selected earlier is still current, so both the second clearing
                // and its revoke act on it, which leaves two revoked applications.
                Click(f, "tmsClearing_2_Click");
                Click(f, "tmsClearingBack2_Click");
                Assert.EndsWith("本地清算成功\n本地清算撤销成功\n", Drain(boxes));
                Assert.Equal("0,0", Applied());
            });
        }

        [Fact]
        public void LocalClearing_RefusedByTheCentreKeepsNoRecord()
        {
            OnScreen((f, boxes) =>
            {
                // The group also holds a settlement the centre lacks, so its sums differ from the
                // centre's and the centre refuses.
                Settle(Zhang, "420111", insured: Local);
                LocalOnly(Zhang, "420111", Local);
                Tab(f, "tpClearing");
                Period(f, "dpST_2", "dpED_2");
                C<TextBox>(f, "tbSettlOption_2").Text = "420111";
                Click(f, "btnQueryClrSum_Click");
                Select(f, "dgvClearingSum", "setl_optins", "420111");
                // The whole query result is turned into text, so the before-and-after comparison
                // also works when the table is empty.
                string last = Host.Sql("SELECT ID FROM BS_MedInsuClearingRecord ORDER BY ID DESC LIMIT 1").ToString();
                Click(f, "tmsClearing_2_Click");
                Assert.Contains("本地清算失败：清算金额与中心结算不符", Drain(boxes));
                Assert.Equal(last, Host.Sql("SELECT ID FROM BS_MedInsuClearingRecord ORDER BY ID DESC LIMIT 1").ToString());
            });
        }

        [Fact]
        public void OtherPlaceClearing_AppliesByXmlAndRevokesFromTheSummaryOrTheRecord()
        {
            OnScreen((f, boxes) =>
            {
                // Stored with no insured area, the settlement takes its organ 429004 as insured
                // area and so counts as other-place.
                JObject w = Settle(Wang, "429004");
                Tab(f, "tpClearing");
                // Item 1 of the clearing type group picks other-place clearing.
                Pick(f, "rg_ClearType", 1);
                Period(f, "dpST_2", "dpED_2");
                C<TextBox>(f, "tbSettlOption_2").Text = "429004";
                Click(f, "btnQueryClrSum_Click");
                DataRow sum = Shown(f, "dgvClearingSum").Rows.Cast<DataRow>().Single();
                Assert.Equal(("1", Global.inf.hospitalNO), (sum["psntime"].ToString(), sum["FIXMEDINS_NO"].ToString()));
                Assert.Equal((decimal)w["medfee_sumamt"], Convert.ToDecimal(sum["medfee_sumamt"]));

                Select(f, "dgvClearingSum", "FIXMEDINS_NO", Global.inf.hospitalNO);
                Click(f, "tmsClearing_2_Click");
                Assert.EndsWith("异地清算成功\n", Drain(boxes));
                // The centre's application id is today's date as yyyyMMdd.
                string appy = DateTime.Today.ToString("yyyyMMdd");
                JToken applied = Host.Sql("SELECT * FROM center_clearing ORDER BY ID DESC LIMIT 1")[0];
                Assert.Equal((appy, (decimal)w["medfee_sumamt"], 1), ((string)applied["appy_id"], (decimal)applied["medfee_sumamt"], (int)applied["valid"]));

                Click(f, "tmsClearingBack2_Click");
                Assert.EndsWith("异地清算撤销成功\n", Drain(boxes));
                // Revoking from the summary sends 1618 with an XML body whose DATA_YM is this
                // month.
                Assert.Contains("<DATA_YM>" + DateTime.Today.ToString("yyyyMM") + "</DATA_YM>", (string)LastSent("1618")["input"]);
                Assert.Equal(0, (int)Host.Sql("SELECT valid FROM center_clearing WHERE ID=" + applied["ID"])[0]["valid"]);

                Click(f, "tmsClearing_2_Click");
                Drain(boxes);
                // A second application leaves a 1608 record to revoke from the record tab.
                JToken rec = Host.Sql("SELECT * FROM BS_MedInsuClearingRecord WHERE InsuBusinessID='1608' ORDER BY ID DESC LIMIT 1")[0];
                Tab(f, "tpClearingRec");
                // Item 1 of the query type group lists the other-place records.
                Pick(f, "rg_querType", 1);
                Period(f, "dpST_3", "dpED_3");
                Click(f, "btnQueryClearing_Click");
                Select(f, "dgvClearingData", "ApplyID", (string)rec["ApplyID"]);
                Click(f, "btnCancleClearing_Click");
                Assert.Equal("异地撤销清算成功\n", Drain(boxes));
                // Revoking from the record sends 1618 as JSON whose clr_appy_evt_id is the
                // application id.
                Assert.Equal(appy, (string)JObject.Parse((string)LastSent("1618")["input"])["data"]["clr_appy_evt_id"]);
                // The centre clearing is found by msgid equal to the record's ApplyID.
                Assert.Equal(0, (int)Host.Sql("SELECT valid FROM center_clearing WHERE msgid='" + rec["ApplyID"] + "'")[0]["valid"]);
                Assert.Equal(-1, (int)Host.Sql("SELECT ValidFlag FROM BS_MedInsuClearingRecord WHERE ID=" + rec["ID"])[0]["ValidFlag"]);
            });
        }

        [Fact]
        public void OtherPlaceCheck_ChecksOneRowOrAllRowsAtTheCentre()
        {
            OnScreen((f, boxes) =>
            {
                // w is other-place and known to the centre, local is other-place and unknown to
                // it, and here is local, so it must not be listed.
                JObject w = Settle(Wang, "429005"), local = LocalOnly(Wang, "429005");
                JObject here = Settle(Zhang, "420113", insured: Local);
                Tab(f, "tpOthCheck");
                Period(f, "dpST_O", "dpED_O");
                Click(f, "uiButton3_Click");
                DataTable list = Shown(f, "dgvOthCheck");
                Assert.Contains((string)w["setl_id"], list.Rows.Cast<DataRow>().Select(r => r["SettlementID"].ToString()));
                Assert.DoesNotContain((string)here["setl_id"], list.Rows.Cast<DataRow>().Select(r => r["SettlementID"].ToString()));

                Select(f, "dgvOthCheck", "SettlementID", (string)w["setl_id"]);
                // Checking one row sends S3501 with that settlement's id and total.
                Click(f, "tsmOthPlcCheck_Click");
                Assert.Equal("对账成功\n", Drain(boxes));
                JToken sent = LastSent("S3501")["data"][0];
                Assert.Equal(((string)w["setl_id"], (decimal)w["medfee_sumamt"]), ((string)sent["setl_id"], (decimal)sent["medfee_sumamt"]));

                // Checking all rows logs only the failures: the unknown settlement is logged and
                // the matching one is not.
                Click(f, "uiButton2_Click");
                string log = C<RichTextBox>(f, "rtbOthCheckResultRecord").Text;
                Assert.Contains("结算编号：" + local["setl_id"] + "，清算类别：11，就诊类别(1门诊2住院)：1;对账失败：中心无此结算或金额不符", log);
                Assert.DoesNotContain((string)w["setl_id"], log);
            });
        }

        [Fact]
        public void CentreQuery_ListsTheCentresSettlementsComparesThemWithTheLocalOnesAndExports()
        {
            OnScreen((f, boxes) =>
            {
                JObject z = Settle(Zhang, "420112"), local = LocalOnly(Zhang, "420112"), w = Settle(Wang, "429006");
                Tab(f, "tpSetlQuery");
                // Item 0 of the business type group sends the query as 5262; item 1 below sends
                // 5267 and lists only the other-place settlement.
                Pick(f, "chbg_BusinessType", 0);
                Period(f, "dt_ST", "dt_ET");
                C<TextBox>(f, "tb_PageSize").Text = "100";
                C<TextBox>(f, "tb_PsnNo").Text = Zhang;
                // cbxYllb selects med_type 11, which goes into the query.
                C<ComboBox>(f, "cbxYllb").SelectedValue = "11";
                Click(f, "uiButton6_Click");
                // The screen names the function it chose in a box.
                Assert.Equal("选择交易号5262\n", Drain(boxes));
                JToken sent = LastSent("5262")["input"]["data"];
                // q_endtime is the end of today, taken from the period's end picker.
                Assert.Equal((Zhang, Today + " 23:59:59", "11"), ((string)sent["psn_no"], (string)sent["q_endtime"], (string)sent["med_type"]));
                string[] Listed(string grid, string column) => Shown(f, grid).Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
                Assert.Contains((string)z["setl_id"], Listed("dgv_Query", "setl_id"));
                Assert.DoesNotContain((string)w["setl_id"], Listed("dgv_Query", "setl_id"));

                // the local list, of the medical type chosen; none without a business type
                Pick(f, "chbg_BusinessType", 0, false);
                Click(f, "uiButton8_Click");
                Assert.Equal("请选择业务类型！\n", Drain(boxes));
                Pick(f, "chbg_BusinessType", 0);
                Click(f, "uiButton8_Click");
                Drain(boxes);
                Assert.Contains((string)local["setl_id"], Listed("dgv_Query_Page", "SettlementID"));
                // The comparison logs the settlement missing at the centre and not the matched
                // one.
                Click(f, "Bdhisyb_Click");
                string log = C<RichTextBox>(f, "rtbCheckDetailLog").Text;
                Assert.Contains("HIS结算ID:" + local["setl_id"] + "在中心明细中未找到数据！", log);
                Assert.DoesNotContain((string)z["setl_id"], log);

                Pick(f, "chbg_BusinessType", 0, false);
                Pick(f, "chbg_BusinessType", 1);
                Click(f, "uiButton6_Click");
                Assert.Equal("选择交易号5267\n", Drain(boxes));
                Assert.Contains((string)w["setl_id"], Listed("dgv_Query", "setl_id"));
                Assert.DoesNotContain((string)z["setl_id"], Listed("dgv_Query", "setl_id"));

                string xlsx = Path.Combine(Path.GetTempPath(), "clearing-" + Guid.NewGuid().ToString("N") + ".xlsx");
                bool answered = false;
                // The save dialog is answered on its own thread through FileDialog's private
                // fields: the dialog form's owner, its file name box and its save button.
                new Thread(() => answered = Ui.OnForm("DialogForm", d =>
                {
                    const BindingFlags any = BindingFlags.Instance | BindingFlags.NonPublic;
                    var dialog = (FileDialog)d.GetType().GetField("owner", any).GetValue(d);
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", any).GetValue(dialog)).Text = xlsx;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", any).GetValue(dialog)).PerformClick();
                })) { IsBackground = true }.Start();
                Click(f, "uiButton10_Click");
                // The export runs on the screen's thread, so the file is polled for up to 20
                // seconds, followed by a pause so the success box can be queued.
                for (int waited = 0; !File.Exists(xlsx) && waited < 20000; waited += 100) Thread.Sleep(100);
                Thread.Sleep(500);
                Assert.True(answered, "the save dialog did not open");
                Assert.Contains("资料保存成功", Drain(boxes));
                // An xlsx is a zip of XML parts, so the joined text of its entries holds both the
                // header and the settlement id.
                using (var book = ZipFile.OpenRead(xlsx))
                {
                    string text = string.Concat(book.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd()));
                    Assert.Contains("医药机构结算ID", text);
                    Assert.Contains((string)w["setl_id"], text);
                }
            });
        }

        /// <summary>Each grid sorted by a column header: the single check, the local clearing and the other-place check take the row selected.</summary>
        [Fact]
        public void SortedGrids_TheRowSelectedIsTheOneSent()
        {
            OnScreen((f, boxes) =>
            {
                // Starting one second back lets the periods below cover only the settlements made
                // in this test.
                DateTime start = DateTime.Now.AddSeconds(-1);
                Settle(Zhang, "420107", insured: Local);
                // Two settlements under 420109 and one under 420107 give the summary more than one
                // row, so sorting changes their order.
                Settle(Zhang, "420109", insured: Local);
                Settle(Zhang, "420109", insured: Local);
                JObject w = Settle(Wang, "429007"), local = LocalOnly(Wang, "429008");
                // Since sets a period from the start time to a minute ahead.
                void Since(string st, string ed) { C<DateTimePicker>(f, st).Value = start; C<DateTimePicker>(f, ed).Value = DateTime.Now.AddMinutes(1); }

                Since("dpST", "dpED");
                foreach (int group in new[] { 1, 2, 3 }) Pick(f, "cbgGroupSet", group);
                Click(f, "Btn_Query_Click");
                Sort(f, "dgvSettlSummary", "setl_optins");
                Select(f, "dgvSettlSummary", "setl_optins", "420109");
                // After a descending sort the row's position in the grid differs from its index in
                // the table; Check_Single is called with null, and the 3201 it sends must name
                // 420109 with count 2.
                typeof(Clearing).GetMethod("Check_Single", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null });
                JToken sent = LastSent("3201")["input"]["data"];
                Assert.Equal(("420109", "2"), ((string)sent["setl_optins"], (string)sent["fixmedins_setl_cnt"]));

                Tab(f, "tpClearing");
                Since("dpST_2", "dpED_2");
                Click(f, "btnQueryClrSum_Click");
                Sort(f, "dgvClearingSum", "setl_optins");
                Select(f, "dgvClearingSum", "setl_optins", "420109");
                Click(f, "tmsClearing_2_Click");
                Assert.EndsWith("本地清算成功\n", Drain(boxes));
                // The clearing is applied to the organ of the row selected after sorting.
                Assert.Equal("420109", (string)Host.Sql("SELECT setl_optins FROM center_clr ORDER BY ID DESC LIMIT 1")[0]["setl_optins"]);

                Tab(f, "tpOthCheck");
                Since("dpST_O", "dpED_O");
                Click(f, "uiButton3_Click");
                Sort(f, "dgvOthCheck", "SettlementID");
                Select(f, "dgvOthCheck", "SettlementID", (string)w["setl_id"]);
                Click(f, "tsmOthPlcCheck_Click");
                // After the other-place check, Global.inf.areaCode holds the selected settlement's
                // organ, 429007.
                Assert.Equal(("对账成功\n", "429007"), (Drain(boxes), Global.inf.areaCode));
                Click(f, "uiButton2_Click");
                string log = C<RichTextBox>(f, "rtbOthCheckResultRecord").Text;
                Assert.Contains("结算编号：" + local["setl_id"] + "，", log);
                Assert.DoesNotContain((string)w["setl_id"], log);
            });
        }

        [Fact]
        public void StepByStep_ExportsZipsAndUploadsAndTheHandCheckSendsTheTypedMessage()
        {
            OnScreen((f, boxes) =>
            {
                JObject a = Settle(Zhang, "420115", insured: Local), r = Settle(Zhang, "420115", insured: Local);
                // 09010052 records a refund of r on the platform.
                Assert.Equal("0", (string)Host.Post("insu", "09010052", new JObject { { "setl_id", r["setl_id"] }, { "HospitalDr", Global.inf.hospitalDr } })["errorCode"]);
                Period(f, "dpST", "dpED");
                foreach (int group in new[] { 1, 2, 3 }) Pick(f, "cbgGroupSet", group);
                C<TextBox>(f, "tbSettlOption").Text = "420115";
                Click(f, "Btn_Query_Click");
                Select(f, "dgvSettlSummary", "setl_optins", "420115");
                // This lists the selected group's HIS records, which the export steps below use.
                Click(f, "tsmHisRecord_Click");

                Click(f, "tsmExport_Click");
                Click(f, "tsmCompress_Click");
                Click(f, "tsmZIPToSDec_Click");
                // Each step works on the output of the one before: TXT, zip, the zip turned into
                // signed integers, then the 9101 upload.
                Click(f, "tsmUploadZIP_Click");
                Assert.Equal("导出TXT成功！\n将TXT压缩为ZIP成功！\nZIP转为有符号整数成功！\n【9101】文件上传成功\n", Drain(boxes));
                // txtName is a string field holding the base name of the exported folder and zip.
                string name = Ui.Field<string>(f, "txtName");
                string folder = Path.Combine(Global.currentDirectory, "Download");
                // valid 0, refunded (the settlement and its refund row) 1
                string Line(JObject s, string flag) => string.Join("\t", s["setl_id"], s["mdtrt_id"], Zhang, s["medfee_sumamt"], s["fund_pay_sumamt"], s["acct_pay"], flag);
                // Each line holds setl_id, mdtrt_id, person, total, fund, account and flag,
                // tab-separated; both sides are sorted, so line order does not count.
                Assert.Equal(new[] { Line(a, "0"), Line(r, "1"), Line(r, "1") }.OrderBy(x => x),
                    File.ReadAllText(Path.Combine(folder, name, name + ".txt")).TrimEnd().Split(new[] { "\r\n" }, StringSplitOptions.None).OrderBy(x => x));
                JToken upload = Host.Sql("SELECT file_qury_no, filename, hex(content) AS hex FROM center_file ORDER BY ID DESC LIMIT 1")[0];
                Assert.Equal(name + ".zip", (string)upload["filename"]);
                // The uploaded content matches the local zip byte for byte, compared as hex.
                Assert.Equal(BitConverter.ToString(File.ReadAllBytes(Path.Combine(folder, name + ".zip"))).Replace("-", ""), (string)upload["hex"]);

                // The typed message names the uploaded file's query number, the clearing type, the
                // organ and today's bounds.
                var check = new JObject { { "file_qury_no", upload["file_qury_no"] }, { "clr_type", "11" }, { "setl_optins", "420115" },
                    { "stmt_begndate", Today + " 00:00:00" }, { "stmt_enddate", Today + " 23:59:59" } };
                C<RichTextBox>(f, "rtbCheckDetailLog").Text = new JObject { { "data", check } }.ToString();
                // The hand check sends the data object from the log box unchanged as 3202.
                Click(f, "tsmHandCheck_Click");
                Assert.True(JToken.DeepEquals(check, LastSent("3202")["input"]["data"]), LastSent("3202").ToString());
                Assert.Equal(0, (int)LastReply("3202")["infcode"]);
                string shown = Drain(boxes);
                Assert.StartsWith("【3202】医保明细对账成功：", shown);
                Assert.Contains((string)LastReply("3202")["output"]["fileinfo"]["file_qury_no"], shown);

                // For an unknown query number the centre refuses, and its reason is shown in a
                // box.
                check["file_qury_no"] = "none";
                C<RichTextBox>(f, "rtbCheckDetailLog").Text = new JObject { { "data", check } }.ToString();
                Click(f, "tsmHandCheck_Click");
                Assert.Equal("【3202】医保明细对账失败：文件查询号[none]不存在\n", Drain(boxes));
            });
        }
    }
}
