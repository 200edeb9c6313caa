/*
 * Window that renders a prepared report into its docked preview control. The constructor parses
 * the template JSON and keeps its reportTemplateDate object. The caller then sets dataResultObj,
 * and the Load handler hands both to PrintPrepare, which builds the report and binds the data
 * before it is prepared and shown.
 */
using FastReport;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace FastReportFrom
{
    public partial class PreviewForm : System.Windows.Forms.Form
    {
        JObject jObject = new JObject();
        public string outstring = "{\r\n  \"errorCode\": \"0\",\r\n  \"errorMessage\": \"成功\"\r\n}";
        public string reportTemplate = "";
        FastReport.Report dReport;

        JObject inPutParamsObj;
        JObject reportTemplateDateObj;
        public JObject dataResultObj;
        PrintPrepare prepare = new PrintPrepare();
        public PreviewForm(string inParams)
        {
            try
            {
                InitializeComponent();
                // A parse failure or a missing params entry leaves reportTemplateDateObj null and
                // writes error code -1 and the message into outstring.
                inPutParamsObj = JObject.Parse(inParams);
                JToken jToken = inPutParamsObj["params"][0];
                reportTemplateDateObj = JObject.FromObject(jToken["reportTemplateDate"]);
            }
            catch (Exception ex)
            {
                jObject.Add("errorCode", "-1");
                jObject.Add("errorMessage", ex.Message);
                outstring = jObject.ToString();
            }
        }

        private void PreviewForm_Load(object sender, EventArgs e)
        {
            PrintPrepare printPrepare = new PrintPrepare();
            printPrepare.dataResultObj = dataResultObj;
            printPrepare.reportTemplateDateObj = reportTemplateDateObj;
            dReport = new FastReport.Report();
            dReport = printPrepare.PrintPrepareParams(dReport);
            // Attaching the preview control before ShowPrepared makes the pages appear inside this
            // window.
            dReport.Preview = previewControl1;
            if (!string.IsNullOrEmpty(reportTemplateDateObj["reportTemplate"]["printer"].ToString()))
            {
                dReport.Prepare();//报表编译 
                // A printer name from the template is applied only when it is not empty.
                dReport.PrintSettings.Printer = reportTemplateDateObj["reportTemplate"]["printer"].ToString();
            }
            dReport.Prepare();
            dReport.ShowPrepared();
        }

        private void OpenReport(FastReport.Report report, string reportxmlstring)
        {
            using (MemoryStream reportStream = new MemoryStream(Encoding.UTF8.GetBytes(reportxmlstring)))
            {
                report.Load(reportStream);
            }
        }
    }
}
