/*
 * Hosts a report designer for one template passed in as JSON, and uploads the edited template to
 * the HIS service on save. The constructor parses the input and keeps the template data and its
 * templateID. The caller must set dataResultObj before the form loads, because the Load handler
 * passes both objects to PrintPrepare to build the Report shown in the embedded designer. Saves go
 * through global designer events to SaveReport, which serializes the report and posts it with the
 * session and endpoint taken from the same input. Failures are reported in the outstring JSON as
 * well as in message boxes.
 */
using FastReport;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Utils;
using FileInfoClass;
using HttpServices;
using Ini;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace FastReportFrom

{
    public class DesignForm : Form
    {
        Report dReport;
        /// <summary>
        /// Full input JSON; SaveReport later reads its session and params[0].dataURL, so it must
        /// stay the object parsed in the constructor.
        /// </summary>
        JObject inPutParamsObj;
        JObject reportTemplateDateObj;
        /// <summary>
        /// Data for the report, set by the caller after construction and before Load, since Load
        /// hands it straight to PrintPrepare.
        /// </summary>
        public JObject dataResultObj;
        /// <summary>
        /// Accumulates the result behind outstring; it is created once, so error fields from the
        /// constructor and from later saves land in the same object.
        /// </summary>
        JObject jObject = new JObject();
        /// <summary>
        /// Result JSON read by the caller; errorCode stays "0" unless the constructor or a save
        /// fails.
        /// </summary>
        public string outstring = "{\r\n\"errorCode\": \"0\",\r\n\"errorMessage\": \"成功\"\r\n}";
        string templateID = "";
        public string reportTemplate = "";
        private System.ComponentModel.IContainer components = null;


        public DesignForm(string inParams)
        {
            try
            {
                InitializeComponent();
                // Needs params[0].reportTemplateDate.reportTemplate.templateID; a missing level
                // throws and lands in the catch, leaving templateID empty.
                inPutParamsObj = JObject.Parse(inParams);
                JToken reportJToken = inPutParamsObj["params"][0];
                reportTemplateDateObj = JObject.FromObject(reportJToken["reportTemplateDate"]);
                templateID =  reportTemplateDateObj["reportTemplate"]["templateID"].ToString();
            }
            catch (Exception ex)
            {
                // Add is used here because jObject is still fresh; later writes use the indexer
                // instead.
                jObject.Add("errorCode", "-1");
                jObject.Add("errorMessage", ex.Message);
                outstring = jObject.ToString();
            }
        }

        /// <summary>
        /// The save handlers go on FastReport's static Config.DesignerSettings, so they fire for
        /// any designer in the process until they are removed when this form closes.
        /// </summary>
        [STAThread]
        private void WireupDesignerEvents()
        {
            Config.DesignerSettings.CustomSaveDialog += new OpenSaveDialogEventHandler(DesignerSettings_CustomSaveDialog);
            Config.DesignerSettings.CustomSaveReport += new OpenSaveReportEventHandler(DesignerSettings_CustomSaveReport);
            //窗体关闭时注销,避免一次保存被历次打开的设计器重复提交
            FormClosed += (s, e) =>
            {
                Config.DesignerSettings.CustomSaveDialog -= DesignerSettings_CustomSaveDialog;
                Config.DesignerSettings.CustomSaveReport -= DesignerSettings_CustomSaveReport;
            };
        }
        [STAThread]
        private void DesignForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Handlers are attached before the designer opens, so even the first save reaches
                // SaveReport.
                WireupDesignerEvents();
                PrintPrepare printPrepare = new PrintPrepare();
                printPrepare.dataResultObj = dataResultObj;
                printPrepare.reportTemplateDateObj = reportTemplateDateObj;


                dReport = new Report();
                // PrintPrepare combines template and data; its return value replaces the empty
                // Report created above.
                dReport = printPrepare.PrintPrepareParams(dReport);
                designerControl1.Report = dReport;
                //刷新当前页面布局
                designerControl1.RefreshLayout();

                //设置打印机
                if (!string.IsNullOrEmpty(reportTemplateDateObj["reportTemplate"]["printer"].ToString()))
                {
                    // Applied only when the template names a printer; otherwise the report keeps
                    // its default.
                    dReport.PrintSettings.Printer = reportTemplateDateObj["reportTemplate"]["printer"].ToString();   
                }
                
                //准备打印
                dReport.Prepare();
                //显示打印设计器
                dReport.Design();    
            }
            catch (Exception ex)
            {
                // Load errors are only shown to the user; outstring is left unchanged.
                MessageBox.Show(ex.Message);
            }

        }

        private void DesignerSettings_CustomSaveDialog(object sender, OpenSaveDialogEventArgs e)
        {
            // The file name is left empty; SaveReport does not use it, because the upload is keyed
            // by templateID.
            e.FileName = "";
        }

        void DesignerSettings_CustomSaveReport(object sender, OpenSaveReportEventArgs e)//动态设置模板保存事件  
        {
            //保存报表模板
            SaveReport(e.Report, e.FileName);//自定义的方法  
        }

        //保存模板到his平台
        private void SaveReport(Report report, string reportName)
        {
            // Serializes the report to memory, strips a leading UTF-8 byte order mark so the text
            // starts with the XML, and posts it as contentXML.
            using (MemoryStream ms = new MemoryStream())//创建文件流对象  
            {
                report.Save(ms);
                byte[] bytes = ms.ToArray();
                string reportTemplate = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                //去除EF BB BF
                byte[] bom = new byte[] { 0xEF, 0xBB, 0xBF };
                // Example: a 1000-byte save starting with EF BB BF is decoded again from offset 3,
                // giving 997 bytes of text.
                if (bytes[0] == bom[0] && bytes[1] == bom[1] && bytes[2] == bom[2])
                {
                    int length = bytes.Length - 3;
                    byte[] newHead = new byte[length];
                    Buffer.BlockCopy(bytes, 3, newHead, 0, length);
                    reportTemplate = Encoding.UTF8.GetString(newHead);

                }
                try
                {
                    //把字符串转换成JO模式
                    JObject jO = new JObject();
                    JArray jA = new JArray();
                    jA.Add(new JObject {
                        { "templateID",templateID},
                        { "contentXML",reportTemplate}
                    });
                    jO.Add("params", jA);
                    // Fixed request code sent with every template save.
                    jO.Add(new JProperty("code", "01040307"));
                    jO.Add(new JProperty("session", inPutParamsObj["session"]));
                    // dataURL supplies the server address, the path and the Authorization value
                    // for the post.
                    JToken dataURL = inPutParamsObj["params"][0]["dataURL"];





                    //发送保存文件到his后台
                    RestClient restClient = new RestClient();

                    string returnString = restClient.HISHTTPServices(jO.ToString(), dataURL["dataIP"].ToString(), dataURL["urlAddress"].ToString(), dataURL["authorization"].ToString());

                    //解析返回的数据
                    JObject resultBackObj = JObject.Parse(returnString);
                    string returunErrorCode = resultBackObj["errorCode"].ToString();
                    string returunErrorMessage = resultBackObj["errorMessage"].ToString();

                    // Any errorCode other than "0" is shown and the method returns; outstring is
                    // not touched on this path.
                    if (returunErrorCode != "0")
                    {
                        MessageBox.Show(returunErrorMessage);
                        return;
                    }
                    else
                    {
                        MessageBox.Show("保存成功");
                    }    
                }
                catch (Exception ex)
                {
                    // Indexer assignment overwrites earlier values, so repeated failures never
                    // throw on duplicate keys.
                    jObject["errorCode"] = "-1";
                    jObject["errorMessage"] = ex.Message;
                    outstring = jObject.ToString();
                    MessageBox.Show(ex.Message);
                }
            }//使用结束释放资源  
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [STAThread]
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignForm));
            this.designerControl1 = new FastReport.Design.StandardDesigner.DesignerControl();
            ((System.ComponentModel.ISupportInitialize)(this.designerControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // designerControl1
            // 
            this.designerControl1.AskSave = true;
            this.designerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.designerControl1.LayoutState = resources.GetString("designerControl1.LayoutState");
            this.designerControl1.Location = new System.Drawing.Point(0, 0);
            this.designerControl1.Name = "designerControl1";
            this.designerControl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.designerControl1.Size = new System.Drawing.Size(1303, 606);
            this.designerControl1.TabIndex = 0;
            this.designerControl1.UIStyle = FastReport.Utils.UIStyle.Office2013;
            this.designerControl1.Zoom = 1F;
            // 
            // DesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1303, 606);
            this.Controls.Add(this.designerControl1);
            this.Name = "DesignForm";
            this.Text = "DesignForm";
            this.Load += new System.EventHandler(this.DesignForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.designerControl1)).EndInit();
            this.ResumeLayout(false);

        }

        private DesignerControl designerControl1;


        #endregion
    }
}
