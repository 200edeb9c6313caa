using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using MiniExcelLibs;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>The catalogue-mapping screen (AgentFun BasicData) against the stand-in: HIS catalogue by type, mapping state and page; 3301/3302 one row and all rows; the 1312 refresh; the workbook export.</summary>
    public class BasicDataTests
    {
        static void Mapped(Form f, int type)
        {
            Ui.Field<UIRadioButtonGroup>(f, "rbgDirecType_C").SelectedIndex = type;
            Ui.Field<RadioButton>(f, "rbMaped").Checked = true;
        }

        static string[] Shown(Form f) => ScreenDriver.Rows(Ui.Field<DataGridView>(f, "dgvHISDirectory"), "itemCode", "insuCode", "flag");

        [Fact]
        public void Query_ListsTheHisCatalogueByTypeMappingStateAndPage()
        {
            ScreenDriver.Open("BasicData", "BasicData", f =>
            {
                var pager = Ui.Field<UIPagination>(f, "pgHISDirect");
                Assert.Empty(ScreenDriver.Do(f, "btnQueryHISDirectory_Click"));
                string[] page1 = Shown(f);
                Assert.Equal(50, page1.Length);
                Assert.Equal(51, pager.TotalCount);
                Assert.Equal("Y0002|XM01AEB012E001010100000|已对照", page1[1]);
                Assert.Equal("Y0004||未对照", page1[3]);

                // 下一页 as a user clicks it: the control under its middle is the button itself
                ScreenDriver.On(f, () =>
                {
                    var next = Ui.Field<Button>(pager, "btnNext");
                    Point at = next.PointToScreen(new Point(next.Width / 2, next.Height / 2));
                    Control hit = f;
                    for (Control c; (c = hit.GetChildAtPoint(hit.PointToClient(at))) != null; ) hit = c;
                    Assert.Same(next, hit);
                    next.PerformClick();
                });
                ScreenDriver.Do(f, "btnQueryHISDirectory_Click");
                Assert.Equal(new[] { "Y1047||未对照" }, Shown(f));

                ScreenDriver.On(f, () => { Ui.Field<RadioButton>(f, "rbMaped").Checked = true; pager.ActivePage = 1; });
                ScreenDriver.Do(f, "btnQueryHISDirectory_Click");
                Assert.Equal(new[] { "Y0001", "Y0002", "Y0003" }, Shown(f).Select(r => r.Split('|')[0]));
                Assert.All(Shown(f), r => Assert.EndsWith("|已对照", r));

                ScreenDriver.On(f, () => Ui.Field<RadioButton>(f, "rbNoMaped").Checked = true);
                ScreenDriver.Do(f, "btnQueryHISDirectory_Click");
                Assert.Equal(47, Shown(f).Length);
                Assert.All(Shown(f), r => Assert.EndsWith("||未对照", r));
                Assert.True(Ui.Field<Button>(f, "btnExport").Visible);

                // choosing a type resets the filters to 全部 and lists that type
                ScreenDriver.On(f, () => Ui.Field<UIRadioButtonGroup>(f, "rbgDirecType_C").SelectedIndex = 1);
                Assert.Equal(new[] { "F0001", "F0002", "F0003", "F0004" }, Shown(f).Select(r => r.Split('|')[0]));
                Assert.Equal("F0002|002501010010000-250101001|已对照", Shown(f)[1]);
                ScreenDriver.On(f, () => Ui.Field<UIRadioButtonGroup>(f, "rbgDirecType_C").SelectedIndex = 2);
                Assert.Equal(new[] { "C0001|C14020302400100000000|已对照" }, Shown(f));
            });
        }

        [Fact]
        public void Upload_And_Cancel_SendTheMappingsToTheCentre_OneRowAndAllRows()
        {
            JArray CentreMaps(string hisCode) => Host.Sql($"SELECT * FROM center_map WHERE fixmedins_hilist_id='{hisCode}' AND valid=1");

            ScreenDriver.Open("BasicData", "BasicData", f =>
            {
                ScreenDriver.On(f, () => Mapped(f, 0));
                ScreenDriver.Do(f, "btnQueryHISDirectory_Click");
                var grid = Ui.Field<DataGridView>(f, "dgvHISDirectory");
                // sorted by a click on 医院编码: Y0003 shows first, while the table keeps Y0001 first
                ScreenDriver.On(f, () => { grid.Sort(grid.Columns["itemCode"], ListSortDirection.Descending); grid.CurrentCell = grid.Rows[0].Cells[1]; });

                Assert.Equal(new[] { "目录对照关系上传成功！" }, ScreenDriver.Do(f, "ToolStripMenuItem_Upload_Click"));
                var map = CentreMaps("Y0003").Single();
                Assert.Equal("XV06DXX000A001010100000", (string)map["med_list_codg"]);
                Assert.Equal("101", (string)map["list_type"]);
                Assert.Equal("进口营养补充剂", (string)map["fixmedins_hilist_name"]);

                Assert.Equal(new[] { "目录对照撤销成功！" }, ScreenDriver.Do(f, "ToolStripMenuItem_CancelUpload_Click"));
                Assert.Empty(CentreMaps("Y0003"));
                Assert.Equal(new[] { "目录对照撤销失败：目录对照信息[Y0003]不存在" }, ScreenDriver.Do(f, "ToolStripMenuItem_CancelUpload_Click"));

                ScreenDriver.On(f, () => Mapped(f, 1));
                ScreenDriver.Do(f, "btnQueryHISDirectory_Click");
                Assert.Equal(new[] { "全部目录对照关系上传成功！" }, ScreenDriver.Do(f, "btnUpShip_Click"));
                foreach (string code in new[] { "F0001", "F0002", "F0003", "F0004" })
                    Assert.Equal("201", (string)CentreMaps(code).Single()["list_type"]);
                Assert.Equal(new[] { "全部撤销目录对照关系上传成功！" }, ScreenDriver.Do(f, "btnCancelUpShip_Click"));
                Assert.Empty(Host.Sql("SELECT * FROM center_map WHERE fixmedins_hilist_id LIKE 'F%' AND valid=1"));
            });
        }

        [Fact]
        public void Refresh_TakesNameAndLevelOfEachMappedItemFromTheCentre()
        {
            // maps gone stale: a drug, and a material (looked up by the first 20 characters of its code); one more for 目录修改
            Host.Sql("UPDATE BS_MedInsuDirMap SET InsuName='旧名', ChargeItemLevel='03', ChargeItemLevelName='丙类' WHERE HisCode IN ('Y0002','C0001')");
            Host.Sql("UPDATE BS_MedInsuDirMap SET InsuName='旧名', ChargeItemLevel='03' WHERE HisCode='Y0001'");
            try
            {
                ScreenDriver.Open("BasicData", "BasicData", f =>
                {
                    foreach (int type in new[] { 0, 2 })
                    {
                        ScreenDriver.On(f, () => Mapped(f, type));
                        ScreenDriver.Do(f, "btnQueryHISDirectory_Click");
                        Assert.Equal(new[] { "更新完成！" }, ScreenDriver.Do(f, "SFDLToolStripMenuItem_Click"));
                    }
                    // a material code shorter than 20 characters is looked up whole (the centre has no such item)
                    Host.Sql("UPDATE BS_MedInsuDirMap SET InsuCode='C9999' WHERE HisCode='C0001'");
                    ScreenDriver.Do(f, "btnQueryHISDirectory_Click");
                    Assert.Equal(new[] { "更新完成！" }, ScreenDriver.Do(f, "SFDLToolStripMenuItem_Click"));

                    // 目录修改 lists the mapped items, here sorted by a click on the header; its lookup takes the chosen one from the centre
                    var grid = Ui.Field<DataGridView>(f, "dgvDirectoy");
                    ScreenDriver.On(f, () =>
                    {
                        Ui.Field<TabControl>(f, "tcBasicData").SelectedTab = Ui.Field<TabPage>(f, "tpDirectory");
                        grid.Sort(grid.Columns[0], ListSortDirection.Descending);
                        ScreenUser.Select(grid, grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == "Y0001").Index);
                    });
                    Assert.Equal(new[] { "首条医保编码：XJ01CAA040A001010100000", "首条医保名称：阿莫西林胶囊", "首条开始时间：2022-01-01", "首条收费项目等级：01",
                        "结束时间为空1", "结束时间为空2", "修改成功" }, ScreenDriver.Do(f, "toolStripMenuItem1_Click"));
                    // an item the centre does not list
                    ScreenDriver.On(f, () => ScreenUser.Select(grid, grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == "C0001").Index));
                    Assert.Equal(new[] { "医保中心未查询到该目录：C9999" }, ScreenDriver.Do(f, "toolStripMenuItem1_Click"));
                });
            }
            finally
            {
                // the fee uploads of other tests price C0001 under its own code
                Host.Sql("UPDATE BS_MedInsuDirMap SET InsuCode='C14020302400100000000' WHERE HisCode='C0001'");
            }
            var maps = Host.Sql("SELECT HisCode, InsuName, ChargeItemLevel, ChargeItemLevelName FROM BS_MedInsuDirMap WHERE HisCode IN ('Y0002','C0001','Y0001') ORDER BY HisCode");
            Assert.Equal("C0001|一次性使用输液器|02|乙类", string.Join("|", maps[0].Values()));
            Assert.Equal("Y0001|阿莫西林胶囊|01|甲类", string.Join("|", maps[1].Values()));
            Assert.Equal("Y0002|布洛芬缓释胶囊|02|乙类", string.Join("|", maps[2].Values()));
        }

        [Fact]
        public void Export_WritesTheUnmappedItemsToAWorkbook()
        {
            Directory.CreateDirectory("D:");   // the export's drive D:\ (under Mono a folder D: in the working directory)
            string[] shown = null;
            ScreenDriver.Open("BasicData", "BasicData", f =>
            {
                ScreenDriver.On(f, () => Ui.Field<RadioButton>(f, "rbNoMaped").Checked = true);
                // Mono cannot open a document with its program (Process.Start after the export)
                shown = ScreenDriver.Do(f, "btnExport_Click", e => Assert.IsType<Win32Exception>(e)).ToArray();
            });
            string text = Assert.Single(shown);
            Assert.StartsWith("导出成功,文件保存路径：【D:\\", text);
            Assert.EndsWith("【药品】医保目录【未对照】信息.xls】", text);
            string path = text.Substring(text.IndexOf("【") + 1).TrimEnd('】').Replace('\\', '/');
            var rows = MiniExcel.Query(path, excelType: ExcelType.XLSX).Cast<IDictionary<string, object>>().Select(r => r.Values.ToArray()).ToList();
            Assert.Equal(new object[] { "tind", "itemCode", "itemDesc", "InsuCode" }, rows[0].Take(4));
            Assert.Equal(49, rows.Count);
            Assert.Equal(new object[] { "4", "Y0004", "院内自制合剂", "" }, rows[1].Take(4).Select(v => v ?? ""));
        }
    }

    /// <summary>Opens a screen through AgentFun as the HIS client does and drives its handlers on the screen's own thread, answering the message boxes they show.</summary>
    static class ScreenDriver
    {
        /// <summary>AgentFun <paramref name="businessType"/> (input merged with <paramref name="extra"/>); <paramref name="use"/> gets the open form, which is closed afterwards (AgentFun then returns -100).</summary>
        public static void Open(string businessType, string formName, Action<Form> use, JObject extra = null)
        {
            var reply = Task.Run(() => Host.Call("AgentFun", Host.Input(businessType, null, extra)));
            Form form = null;
            Assert.True(Ui.OnForm(formName, f => form = f), formName + " did not open");
            try { use(form); }
            finally { form.BeginInvoke(new Action(form.Close)); reply.Wait(TimeSpan.FromSeconds(30)); }
            Assert.Equal(-100, (int)reply.Result["errorCode"]);
        }

        /// <summary>Runs <paramref name="act"/> on the form's thread; <paramref name="dialogs"/> first answers the other windows it opens;
        /// returns the texts of the message boxes it showed. An exception goes to <paramref name="onError"/>, else it is thrown.</summary>
        public static List<string> On(Form form, Action act, Action<Exception> onError = null, Action dialogs = null)
        {
            Exception error = null;
            IAsyncResult run = form.BeginInvoke(new Action(() =>
            {
                try { act(); }
                catch (Exception ex) { error = ex is TargetInvocationException ? ex.InnerException : ex; }
            }));
            dialogs?.Invoke();
            var shown = new List<string>();
            while (!run.IsCompleted)
            {
                string text = Ui.CloseMessageBox(300);
                if (text != "") shown.Add(text);
            }
            if (error != null && onError == null) throw new Exception(error.Message, error);
            if (onError != null) { Assert.NotNull(error); onError(error); }
            return shown;
        }

        /// <summary>Calls the handler <paramref name="handler"/>(null, EventArgs.Empty) as its control would.</summary>
        public static List<string> Do(Form form, string handler, Action<Exception> onError = null, Action dialogs = null)
        {
            MethodInfo m = form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return On(form, () => m.Invoke(form, new object[] { null, EventArgs.Empty }), onError, dialogs);
        }

        /// <summary>What the grid shows: per row the cells bound to <paramref name="properties"/>, joined by '|'.</summary>
        public static string[] Rows(DataGridView grid, params string[] properties)
        {
            string[] rows = null;
            grid.Invoke(new Action(() => rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", properties.Select(p =>
                Convert.ToString(r.Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == p).Index].FormattedValue)))).ToArray()));
            return rows;
        }
    }
}
