/*
 * Opens each screen reached through AgentFun, closes it from a background task and checks what
 * AgentFun returns once the screen is gone. Two further tests build a progress dialog and the
 * internal drug grids directly. OpenAndClose is the shared driver: it sets its own operator,
 * starts the closer, makes the blocking AgentFun call, and finally requires that the closer found
 * the form.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>Each screen AgentFun opens: it opens under Xvfb, the operator closes it, and AgentFun answers for it.</summary>
    public class ScreenTests
    {
        /// <summary>Calls AgentFun as the HIS client example does while a background thread waits for the screen, lets
        /// <paramref name="look"/> read it and closes it; returns AgentFun's reply.</summary>
        static string OpenAndClose(string businessType, string formType, Action<Form> look = null, Func<Form, bool> shown = null)
        {
            // An operator of its own, so the centre sign-in these calls make is not the one InitTests looks for.
            JObject input = Host.Input(businessType);
            input["session"][0]["userCode"] = "screens";
            var closer = Task.Run(() =>
            {
                // waits until the screen has finished showing (e.g. its Shown handler has filled its lists)
                bool ready = false;
                // Polls up to 100 times: each OnForm call runs the ready check on the open form,
                // and a false from OnForm itself means the form never opened, which ends the task
                // with false.
                for (int i = 0; i < 100 && !ready; i++)
                    if (!Ui.OnForm(formType, f => ready = shown == null || shown(f))) return false;
                // If the ready check never turned true within 100 tries, the form is still read
                // and closed here.
                return Ui.OnForm(formType, f => { look?.Invoke(f); f.Close(); });
            });
            // Returns only after the screen closes, which the closer task brings about.
            string reply = HisClient.Program.Call("AgentFun", input.ToString());
            Assert.True(closer.Result, formType + " did not open");
            return reply;
        }

        [Theory]
        [InlineData("BasicData", "BasicData", "已退出基础数据维护界面")]
        [InlineData("Exception", "HandleException", "已退出异常处理界面")]
        [InlineData("CheckAndClearing", "Clearing", "已退出对账清算界面")]
        [InlineData("Print", "SettlementChecklist", "已退出打印界面")]
        [InlineData("MedInsuQuery", "MedInsuQuery", "已退出医保查询界面")]
        [InlineData("Appeal", "HopitalAppeal", "已退出医保申诉界面")]
        [InlineData("Special", "SpecialPsn", "已退出就医特殊属性上传界面")]
        public void Screen_OpensAndClosingItReportsTheOperatorLeft(string businessType, string formType, string message)
        {
            JObject reply = JObject.Parse(OpenAndClose(businessType, formType));

            // -100 with a 提示： prefix is how AgentFun reports that the operator left each of these
            // screens.
            Assert.Equal(-100, (int)reply["errorCode"]);
            Assert.Equal("提示：" + message, (string)reply["errorMessage"]);
        }

        [Fact]
        public void PrescriptionCirculation_OpensWithTheHospitalsDoctorsAndClosingItReportsTheOperatorLeft()
        {
            DataTable doctors = null;
            // The ready check waits until the doctor list is bound, because it is filled after the
            // form shows; reading it earlier would give a null DataSource.
            JObject reply = JObject.Parse(OpenAndClose("PrescribeCirculation", "PrescriptionCirculation",
                f => doctors = (DataTable)Ui.Field<ComboBox>(f, "cbx_DocInfo").DataSource, f => Ui.Field<ComboBox>(f, "cbx_DocInfo").DataSource != null));

            Assert.Equal(-100, (int)reply["errorCode"]);
            Assert.Equal("提示：已退出医保电子处方流转界面", (string)reply["errorMessage"]);
            // Each row's Code and Name joined by a space, in bound order.
            Assert.Equal(new[] { "D001 李医生", "D002 赵医生", "N001 孙护士" }, doctors.Rows.Cast<DataRow>().Select(r => r["Code"] + " " + r["Name"]));
        }

        [Fact]
        public void EcSettlCertMainForm_HostsTheUploadScreenAndClosingItReturnsEmpty()
        {
            string hosted = null;
            // pnlMain must host exactly one control, and it must be the upload screen.
            string reply = OpenAndClose("ElectronicSettlementCertificate", "EcSettlCertMainForm",
                f => hosted = Ui.Field<Panel>(f, "pnlMain").Controls.Cast<Control>().Single().GetType().Name);

            Assert.Equal("", reply);
            Assert.Equal("EcSettlCertUpload", hosted);
        }

        [Fact]
        public void ToPutOnRecord_OpensOnItsOwnThreadAndClosingItReturnsEmpty()
        {
            Assert.Equal("", OpenAndClose("ToPutOnRecord", "ToPutOnRecord"));
        }

        [Fact]
        public void ProgressDialog_ShowAsync_ShowsTheWindow()
        {
            // Runs on an STA thread as WinForms needs; DoEvents lets the show take effect before
            // Visible is read.
            Ui.RunSta(() =>
            {
                using (var dialog = new Common.ProgressDialog())
                {
                    dialog.ShowAsync();
                    Application.DoEvents();
                    Assert.True(dialog.Visible);
                }
            });
        }

        [Fact]
        public void DrugGrids_CaptionEachColumnWithItsOwnField()
        {
            // GridViewSetter is internal to DordaVik.dll; its grids are laid out as the screens lay them out.
            Type type = typeof(InsuBusiness).Assembly.GetType("DordaVik.FormSetter.GridViewSetter");
            // Passing true lets Activator call a non-public parameterless constructor.
            object setter = Activator.CreateInstance(type, true);
            DataGridView Grid(string method)
            {
                var dgv = new DataGridView();
                // Each setter method lays out the grid it is given, in place.
                type.GetMethod(method).Invoke(setter, new object[] { dgv });
                return dgv;
            }
            var upload = Grid("SetHeaderTextOfPerUseDrugInfo");
            var lines = Grid("SetHeaderTextOfPresDetlListInfo");

            Assert.Equal(new[] { "定点医药机构名称", "人员编号", "数量", "单价", "医保目录编码", "规格", "生育费用标志" },
                new[] { "fixmedins_name", "psn_no", "cnt", "pric", "hilist_code", "spec", "matn_fee_flag" }.Select(c => upload.Columns[c].HeaderText));
            // No two columns share a caption: the count of distinct headers equals the column
            // count.
            Assert.Equal(upload.ColumnCount, upload.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).Distinct().Count());
            Assert.Equal(new[] { "医疗目录编码", "定点医药机构目录编号", "中药类别代码", "中药类别名称", "基本药物标志" },
                new[] { "medListCodg", "fixmedinsHilistId", "tcmdrugTypeCode", "tcmdrugTypeName", "basMednFlag" }.Select(c => lines.Columns[c].HeaderText));
        }
    }
}
