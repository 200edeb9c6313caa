/*
 * Takes a JSON request, fetches a report template over HTTP and, when the request carries no
 * dataResult, the report data too, then runs the report on a separate STA thread and returns a
 * JSON reply with errorCode, errorMessage, pdfName and base64Str. FastReport fills the instance
 * fields (inputParams, dataResultObj, reportTemplateDateObj, designFlag, printPreview, printTimes,
 * pdfPath), then starts RunReport and joins it. RunReport reads those fields and writes errorCode,
 * errorMessage and base64Str back, which FastReport reads only after the join returns. Depending
 * on designFlag, RunReport opens the designer, writes a PDF, or shows previews or prints a set
 * number of times. Helper methods choose a printer, push the preview window to the front and read
 * the MAC address sent with the template request.
 */
using System;
using System.Windows.Forms;
using Newtonsoft.Json;
using FastReportFrom;
using System.Management;
using System.Web.Script.Serialization;
using HttpServices;
using Newtonsoft.Json.Linq;
using System.Threading;
using System.Drawing.Printing;
using System.IO;

namespace FastReportFrom
{
    /// <summary>
    /// One instance keeps the state of one request in its fields, so a second call on the same
    /// instance overwrites the first call's settings.
    /// </summary>
    public class FastReportDll
    {
        private FileInfoClass.FileClass fileclass = new FileInfoClass.FileClass();
        private Thread thread;
        /// <summary>
        /// Static and shared by all instances; it is used only to read the system default printer
        /// name.
        /// </summary>
        static PrintDocument fPrintDocument = new PrintDocument();
        /// <summary>
        /// Starts as the raw request; FastReport later replaces it with the request re-serialized
        /// with the fetched template added, and the designer and preview forms are built from it.
        /// </summary>
        private string inputParams = "";
        /// <summary>
        /// "0" means success; RunReport overwrites it, and FastReport resets it at the start of
        /// each call.
        /// </summary>
        private string errorCode = "0";
        private string errorMessage = "";
        private string designFlag = "";
        /// <summary>
        /// "Y" makes RunReport show preview dialogs instead of printing; the value is taken from
        /// the template on each call.
        /// </summary>
        private string printPreview = "N";
        private string pdfPath = @"E:\FTP\EMR\SaveFile\PRFile\PDF\PrescNo";
        private string pdfName = "";
        /// <summary>
        /// Parsed with int.Parse in RunReport, so a non-numeric value throws there and is reported
        /// as errorCode -1.
        /// </summary>
        private string printTimes = "1";
        private string logFlag = "N";
        private JObject dataResultObj;
        private JObject dataParamsObj;
        private JObject reportTemplateDateObj;
    /// <summary>
    /// Filled only in PDF mode from the PrintPDF reply and returned to the caller.
    /// </summary>
    private string base64Str = "";
        [STAThread]
        public string FastReport(string inParams)
        {
          
            // Also reset further down once the template has been merged into the request.
            inputParams = inParams;
            // 上一次调用的结果不带入本次
            errorCode = "0";
            errorMessage = "";
            pdfName = "";
            base64Str = "";
            JObject obj = new JObject();
            RestClient httpService = new RestClient();

            // Only the exact empty string is rejected here; other bad input fails during parsing
            // and is reported by the catch below.
            if (inParams == "")
            {
                obj.Add("errorCode", "-1");
                obj.Add("errorMessage", "调用FastReport入参inParams不能为空");
                return obj.ToString();
            }
            // Prefixed to any exception message; it is set just before dataResult is converted, so
            // a failure there comes with a hint about the expected format.
            string str = "";
            try
            {
              
                // Read dynamically, so required keys such as logFlag, designFlag or reportparams
                // that are missing make a later member call throw, and the catch turns that into
                // errorCode -1.
                dynamic inputObj = JsonConvert.DeserializeObject<dynamic>(inParams);
                // Only the first element of the params array is used.
                var pas = inputObj["params"][0];

                var dataURL = pas["dataURL"];
                string mac = FastReportDll.GetMacAddress();
                this.logFlag = pas["logFlag"].ToString();
                if (logFlag == "Y")
                {
                    fileclass.WriteLogFile("\\service\\log\\", "开始-----------------------------------------------------------------------------------------------------------------");
                    // The log gets a deep copy, so replacing authorization with asterisks leaves
                    // the request that is sent untouched.
                    JToken logObj = ((JToken)inputObj).DeepClone();
                    JObject logUrl = logObj["params"][0]["dataURL"] as JObject;
                    if (logUrl != null && logUrl["authorization"] != null)
                    {
                        logUrl["authorization"] = "******";
                    }
                    fileclass.WriteLogFile("\\service\\log\\", "打印入参：dllparams：" + logObj.ToString());
                }
                // pdfName is optional, but PDF mode requires it.
                if(pas["pdfName"]!=null)
                {
                    pdfName = pas["pdfName"].ToString();
                }    
                this.designFlag = pas["designFlag"].ToString();
                if(designFlag == "PDF" && pdfName =="")
                {
                    obj.Add("errorCode", "-1");
                    obj.Add("errorMessage", "PDF 的文件名pdfName 不能为空");
                    MessageBox.Show("PDF 的文件名pdfName 不能为空");
                    return obj.ToString();
                }    
                var reportparams = pas["reportparams"];


                // These edits change the request object in place, so the MAC address and session
                // also appear in inputParams when it is re-serialized below.
                reportparams["params"][0].Add("mac", mac);
                reportparams.Add("session", inputObj["session"]);

                // First HTTP call: fetches the template. The reply must carry errorCode and
                // errorMessage; a code other than "0" is shown and returned at once, without
                // pdfName, base64Str or the end log entry.
                string httpMessage = httpService.HISHTTPServices(reportparams.ToString(), dataURL["dataIP"].ToString(), dataURL["urlAddress"].ToString(), dataURL["authorization"].ToString());
                dynamic messageObj = JsonConvert.DeserializeObject<dynamic>(httpMessage);
                if (logFlag == "Y")
                {
                    fileclass.WriteLogFile("\\service\\log\\", "模板信息：reportTemplateDate：" + messageObj.ToString());
                }
                string resultCode = messageObj["errorCode"].ToString();
                string resultMessage = messageObj["errorMessage"].ToString();
                
                if (resultCode != "0")
                {

                    obj.Add("errorCode", resultCode);
                    obj.Add("errorMessage", resultMessage);
                    MessageBox.Show(resultMessage);
                    return obj.ToString();
                }
                
                var template = messageObj["result"];
                // The template gets the request's designFlag, and its printer is swapped for an
                // installed one, because RunReport and the forms read both from the template.
                template.Add(new JProperty("designFlag", pas.designFlag));
                template["printer"] = GetLocalPrinters(template["printer"].ToString());
                JObject reportTemplateDate = new JObject();
                reportTemplateDate.Add(new JProperty("reportTemplate", template));
               
                pas.Add(new JProperty("reportTemplateDate", reportTemplateDate));
                // Re-serialized so the forms built from inputParams see the template under
                // reportTemplateDate.
                inputParams = inputObj.ToString();
                if (pas["reportTemplateDate"].ToString() != "")
                {
                    // A dataResult supplied with the request takes priority; the null-conditional
                    // makes a missing key count as empty, and only then is dataParams sent as a
                    // second HTTP request.
                    if (string.IsNullOrEmpty(pas["dataResult"]?.ToString()))
                    {
                        if (pas["dataParams"].ToString() != "")
                        {
                          
                            dataParamsObj = JObject.FromObject(pas["dataParams"]);
                            // The session is copied into the data request just as it was for the
                            // template request.
                            dataParamsObj.Add("session", inputObj["session"]);
                            
                           
                            string dataMessage = httpService.HISHTTPServices(dataParamsObj.ToString(), dataURL["dataIP"].ToString(), dataURL["urlAddress"].ToString(), dataURL["authorization"].ToString());
                            JObject dataResultMsg = JObject.Parse(dataMessage);
                            resultCode = dataResultMsg["errorCode"].ToString();
                            resultMessage = dataResultMsg["errorMessage"].ToString();
                            if (resultCode == "0")
                            {
                                
                                str = "dataResult:格式必需为{“数据name”:[{},{}]}";
                                // The data reply must hold a dataResult object; if the conversion
                                // fails, the message from str is prefixed to the exception text.
                                dataResultObj = JObject.FromObject(dataResultMsg["dataResult"]);
                               
                            }
                            else
                            {
                                obj.Add("errorCode", resultCode);
                                obj.Add("errorMessage", resultMessage);
                                MessageBox.Show(resultMessage);
                                return obj.ToString();
                            }
                        }
                        else
                        {
                            obj.Add("errorCode", "-1");
                            obj.Add("errorMessage", "dataResult,dataParams 数据源不能同时为空");
                            MessageBox.Show("dataResult,dataParams 数据源不能同时为空");
                            return obj.ToString();
                        }
                    }
                    else
                    {
                        // A dataResult supplied with the request is used as given, and the second
                        // HTTP request is skipped.
                        dataResultObj = JObject.FromObject(pas["dataResult"]);
                    }
                    if(logFlag == "Y")
                    {
                        fileclass.WriteLogFile("\\service\\log\\", "数据信息：dataResult：" + dataResultObj.ToString());
                    }         
                    reportTemplateDateObj = pas["reportTemplateDate"];
                    if (reportTemplateDateObj["reportTemplate"].ToString() != "")
                    {
                        if (logFlag == "Y")
                        {
                            fileclass.WriteLogFile("\\service\\log\\", "最终模板信息：reportTemplateDate：" + reportTemplateDateObj["reportTemplate"].ToString());
                        }
                        JToken reportTemplate = reportTemplateDateObj["reportTemplate"];
                        // The template now drives every run setting; designFlag here is the value
                        // copied from the request above.
                        designFlag = reportTemplate["designFlag"].ToString();
                        printPreview = reportTemplate["printPreview"].ToString();
                        printTimes = reportTemplate["printTimes"].ToString();
                        pdfPath = reportTemplate["pdfPath"].ToString();
                        string pdfFolder = pdfPath;
                        // The PDF target is the template folder joined with pdfName, e.g. folder
                        // D:\out and pdfName a.pdf give D:\out\a.pdf.
                        pdfPath = pdfPath + "\\" + pdfName;
                        // A pdfName such as ..\a.pdf resolves outside D:\out and is rejected
                        // before any file is written.
                        if (designFlag == "PDF" && !IsInsideFolder(pdfFolder, pdfPath))
                        {
                            obj.Add("errorCode", "-1");
                            obj.Add("errorMessage", "PDF 的文件名pdfName 不合法");
                            MessageBox.Show("PDF 的文件名pdfName 不合法");
                            return obj.ToString();
                        }
                        
                        // WinForms dialogs need an STA thread; Join blocks until RunReport has set
                        // the result fields read below.
                        thread = new Thread(new ThreadStart(RunReport));
                        thread.SetApartmentState(ApartmentState.STA);
                        thread.Start();
                        thread.Join();

                    }
                    else
                    {
                        resultCode = "-1";
                        resultMessage = "reportTemplateDate中reportTemplate:打印信息不能为空";
                    }
                }
                else
                {
                    resultCode = "-1";
                    resultMessage = "reportTemplateDate:打印信息不能为空";
                }
              
            }
            catch (Exception e)
            {
                errorCode = "-1";
                errorMessage = str + e.Message;
              
            }
            // Reached after RunReport finishes or after an exception; this is the only reply that
            // includes pdfName and base64Str.
            obj.Add("errorCode", errorCode);
            obj.Add("errorMessage", errorMessage);
            obj.Add("pdfName", pdfName);
            obj.Add("base64Str", base64Str);
            if (logFlag == "Y")
            {
                fileclass.WriteLogFile("\\service\\log\\", "结束：" + obj.ToString());
            }
                
            return obj.ToString();
        }
       
        [STAThread]
        private void RunReport()
        {
            try
            {
               
                // Registration happens on every run, before any report object is created.
                FastReportFunction.Register();
                // Three modes: "Y" opens the designer, "PDF" writes a file, and any other value
                // previews or prints.
                if (designFlag == "Y")
                {
                   
                    // The constructor leaves a JSON status in outstring; the dialog opens only if
                    // that status is "0".
                    DesignForm designForm = new DesignForm(inputParams);
                    designForm.dataResultObj = dataResultObj;
                   
                    JObject outstringObj = JObject.Parse(designForm.outstring);
                   
                    errorCode = outstringObj["errorCode"].ToString();
                   
                    if (errorCode != "0")
                    {
                        errorMessage = outstringObj["errorMessage"].ToString();
                    }
                    else
                    {
                        // Both dialog results give the same outcome, so closing the designer in
                        // any way counts as success.
                        if (designForm.ShowDialog() == DialogResult.OK)
                        {
                            errorCode = "0";
                            errorMessage = "结束";
                        }
                        else
                        {
                            errorCode = "0";
                            errorMessage = "结束";
                        }
                    }
                    designForm.Dispose();
                }
                else if(designFlag == "PDF")
                {
                    PrintPrepare printNew = new PrintPrepare();
                    printNew.dataResultObj = dataResultObj;
                    printNew.reportTemplateDateObj = reportTemplateDateObj;
                    
                  
                    // PrintPDF replies with JSON holding errorCode, errorMessage and base64Str,
                    // which are copied to the fields FastReport returns.
                    JObject printMsgObj = JObject.Parse(printNew.PrintPDF(pdfPath));
                    errorCode = printMsgObj["errorCode"].ToString();
                    errorMessage = printMsgObj["errorMessage"].ToString();
                    base64Str = printMsgObj["base64Str"].ToString();
                }
                else
                {
                    int times;
                    // The loop runs once per copy, e.g. "2" runs twice; "0" skips it, and
                    // errorCode stays at the "0" reset.
                    times = int.Parse(printTimes);
                    for (var i = 1; i <= times; i++)
                    {
                        if (this.printPreview == "Y")
                        {
                            PreviewForm previewForm = new PreviewForm(inputParams);
                            previewForm.dataResultObj = dataResultObj;
                            JObject previewMsgObj = JObject.Parse(previewForm.outstring);
                            errorCode = previewMsgObj["errorCode"].ToString();
                            // The helper waits, then brings the preview window to the front while
                            // ShowDialog blocks this thread; it is started before the status
                            // check, so it runs even when no dialog opens.
                            System.Threading.Thread t1 = new System.Threading.Thread(() =>
                            {
                                WindowIntoForeground("PreviewForm");
                            });
                            t1.Start();
                            if (errorCode != "0")
                            {
                                errorMessage = previewMsgObj["errorMessage"].ToString();
                            }
                            else
                            {
                                if (previewForm.ShowDialog() == DialogResult.OK)
                                {
                                    errorCode = "0";
                                    errorMessage = "结束";
                                }
                                else
                                {
                                    errorCode = "0";
                                    errorMessage = "结束";
                                }
                            }
                            previewForm.Dispose();
                        }
                        else
                        {
                            PrintPrepare printNew = new PrintPrepare();
                            printNew.dataResultObj = dataResultObj;
                            printNew.reportTemplateDateObj = reportTemplateDateObj;
                            // Each pass overwrites errorCode and errorMessage, so only the last
                            // copy's result is returned.
                            JObject printMsgObj = JObject.Parse(printNew.Printdata());
                            errorCode = printMsgObj["errorCode"].ToString();
                            errorMessage = printMsgObj["errorMessage"].ToString();
                            

                        }
                    }
                }

                
            }
            catch (ThreadAbortException)
            {
                  
            }
            catch (Exception ex1)
            {
                // The error is stored for FastReport's reply as well as shown.
                errorCode = "-1";
                errorMessage = ex1.Message;
                MessageBox.Show("1212121" + errorMessage);
            }
            thread.Abort();
        }
        
       
        private static bool IsInsideFolder(string folder, string path)
        {
            // The trailing separator stops D:\out from matching D:\outside\a.pdf, and GetFullPath
            // resolves any .. segments first.
            string folderFull = Path.GetFullPath(folder + "\\");
            string pathFull = Path.GetFullPath(path);
            // The length check rejects a path equal to the folder itself, as with an empty
            // pdfName; the comparison ignores case.
            return pathFull.Length > folderFull.Length
                && pathFull.StartsWith(folderFull, StringComparison.OrdinalIgnoreCase);
        }

        public static string DefaultPrinter
        {
            get
            {
                // A new PrintDocument starts with the system default printer, so this returns its
                // name.
                return fPrintDocument.PrinterSettings.PrinterName;
            }
        }
        /// <summary>
        /// Returns the requested name only if it exactly and case-sensitively matches an installed
        /// printer; otherwise, and for null or empty input, it returns the default printer.
        /// </summary>
        public string GetLocalPrinters(string printer)
        {
            string strDefaultPrinter = DefaultPrinter;
            if (!(string.IsNullOrEmpty(printer)))
            {
                foreach (String strPrinter in PrinterSettings.InstalledPrinters)
                {
                    if (printer.Equals(strPrinter))
                    {
                        strDefaultPrinter = printer;
                    }
                }
            }
            return strDefaultPrinter;
        }
        public string WindowIntoForeground(string name)
        {
            // The delay gives ShowDialog time to create the window before the windows are listed.
            System.Threading.Thread.Sleep(2000);
            var windows = WindowEnumerator.FindAll(null);
            for (int k = 0; k < windows.Count; k++)
            {
                WindowInfo w = windows[k];
                // Every window whose title contains the name is forced to the front, not just the
                // first one; the return value is always empty.
                if (w.Title.IndexOf(name) > -1)
                {
                    WindowEnumerator.ForceWindowIntoForeground(w.Hwnd);
                }

            }
            return "";
        }
        //获取客户端信息
        public static string GetMacAddress()
        {
            try
            {
                // Stays empty if no adapter has IP enabled, so the method then returns an empty
                // string.
                string macAddress = "";
                ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection managementObject = managementClass.GetInstances();
                foreach (ManagementObject obj in managementObject)
                {
                    // Only the first adapter with IP enabled is used.
                    if ((bool)obj["IPEnabled"])
                    {
                        macAddress = obj["MacAddress"].ToString();
                        break;
                    }
                }
                managementObject = null;
                managementClass = null;
                // Colons are changed to hyphens before the value is returned.
                return macAddress.Replace(':', '-');
            }
            catch
            {
                // Any WMI failure returns an empty string, so the template request is sent with an
                // empty mac.
                return "";
            }
        }
        


    }

}
