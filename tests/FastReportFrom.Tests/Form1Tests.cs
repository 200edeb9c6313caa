/*
 * Opens Form1 on an STA thread through Ui.RunSta and calls its private button handlers by
 * reflection, as a click would. Each test then reads the preview text or the designer's Report
 * from the window the handler opened, and closes both windows. A second class checks
 * FastReportFunction.moneyToChinese on whole, fractional, zero, negative and non-numeric amounts.
 */
using System.Reflection;
using System.Windows.Forms;
using FastReport.Design.StandardDesigner;
using FastReport.Preview;
using TestSupport;
using Xunit;

namespace FastReportFrom.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// Looks up the non-public instance handler by name and calls it with a null sender and
        /// empty event args. GetMethod returns null for an unknown name, so a misspelt handler
        /// fails with a NullReferenceException.
        /// </summary>
        static void Click(Form1 form, string handler) =>
            typeof(Form1).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, System.EventArgs.Empty });

        [Fact]
        public void Preview_ShowsTheSampleTables()
        {
            string pages = null;
            Ui.RunSta(() =>
            {
                var form1 = new Form1();
                form1.Show();
                Click(form1, "btnPreview_Click");
                // Application.OpenForms finds the window by its form Name, and the cast fails if
                // another form type holds that name.
                PreviewForm preview = (PreviewForm)Application.OpenForms["PreviewForm"];
                pages = Ui.Field<PreviewControl>(preview, "previewControl1").PagesText;
                preview.Close();
                form1.Close();
            });
            Assert.Contains("[params]", pages);
            Assert.Contains("[params2]", pages);
            Assert.Contains("value2", pages);
        }

        [Fact]
        public void Design_OpensTheDesignerOnTheSampleTables()
        {
            FastReport.Report report = null;
            Ui.RunSta(() =>
            {
                var form1 = new Form1();
                form1.Show();
                Click(form1, "btnDesign_Click");
                DesignForm design = (DesignForm)Application.OpenForms["DesignForm"];
                report = Ui.Field<DesignerControl>(design, "designerControl1").Report;
                design.Close();
                form1.Close();
            });
            // Both sample tables must be registered in the designer's report and enabled.
            Assert.True(report.GetDataSource("params").Enabled);
            Assert.True(report.GetDataSource("params2").Enabled);
        }
    }

    public class FastReportFunctionTests
    {
        [Fact]
        public void MoneyToChinese_WritesTheAmountInCapitals()
        {
            // Runs of zero digits between units are read as a single 零, and a whole amount ends in
            // 圆整.
            Assert.Equal("壹亿零壹圆整", FastReportFunction.moneyToChinese(100000001));
            Assert.Equal("壹亿零壹仟圆整", FastReportFunction.moneyToChinese(100001000));
            Assert.Equal("壹亿圆整", FastReportFunction.moneyToChinese(100000000));
            Assert.Equal("壹仟零伍圆叁角整", FastReportFunction.moneyToChinese(1005.3));
            Assert.Equal("伍分", FastReportFunction.moneyToChinese(0.05));
            Assert.Equal("零圆整", FastReportFunction.moneyToChinese(0));
            Assert.Equal("负贰佰伍拾圆整", FastReportFunction.moneyToChinese(-250));
            // Input that is not a number comes back unchanged.
            Assert.Equal("abc", FastReportFunction.moneyToChinese("abc"));
        }
    }
}
