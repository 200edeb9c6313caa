/*
 * Builds FastReport reports from a JSON template and JSON data, then prints them, exports them to
 * PDF, or returns them for preview. Callers set reportTemplateDateObj and dataResultObj first.
 * PrintPrepareParams turns the data into a DataSet, loads the language file, creates a new report
 * from the template XML and registers every table. Printdata and PrintPDF wrap that in
 * try/finally, dispose the report, and answer with a JSON string holding errorCode and
 * errorMessage, plus a base64 PDF for the export. JsonToDataTable and GetArrayListMaxKeysCount
 * offer a separate route from a JSON array to a single DataTable.
 */
using FastReport;
using FastReport.Export.Pdf;
using FastReport.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace FastReportFrom
{
    class PrintPrepare
    {
        /// <summary>
        /// Stays "0" unless a print or export fails, in which case it becomes "-1".
        /// </summary>
        string errorCode = "0";
        string errorMessage = "";
        /// <summary>
        /// Shared by Printdata and PrintPDF, so each instance can produce only one result: a second
        /// call adds errorCode again, and JObject.Add throws for an existing name.
        /// </summary>
        JObject jObject = new JObject();
        public string outstring = "{\r\n\"errorCode\": \"0\",\r\n\"errorMessage\": \"成功\"\r\n}";
        string templateID = "";
        public string reportTemplate = "";
        public JObject reportTemplateDateObj;
        public JObject dataResultObj;
        public string Printdata()
        {
            FastReport.Report dReport = null;
            try
            {
                // Throws when reportTemplate or templateID is missing, which the catch reports as
                // error -1.
                templateID = reportTemplateDateObj["reportTemplate"]["templateID"].ToString();
                dReport = new FastReport.Report();
                dReport = PrintPrepareParams(dReport);
                dReport.Prepare();//报表编译 
                dReport.PrintSettings.ShowDialog = false;//弹出框不显示                
                if (!string.IsNullOrEmpty(reportTemplateDateObj["reportTemplate"]["printer"].ToString()))
                {
                    dReport.PrintSettings.Printer = reportTemplateDateObj["reportTemplate"]["printer"].ToString();
                }
                dReport.Print();
            }
            catch (Exception ex)
            {
                errorCode = "-1";
                errorMessage = ex.Message;
            }
            finally
            {
                // The report is disposed whether or not printing succeeded.
                if (dReport != null) dReport.Dispose();
            }
            jObject.Add("errorCode", errorCode);
            jObject.Add("errorMessage", errorMessage);
            return jObject.ToString();
        }

        /// <summary>
        /// Exports to realPath on disk and reads that file back, so the caller needs write access
        /// there. The PDF comes back as base64 in base64Str, which is empty on failure.
        /// </summary>
        public string PrintPDF(string realPath)
        {
            string PdfbufferStr = "";
            FastReport.Report dReport = null;
            try
            {
                templateID = reportTemplateDateObj["reportTemplate"]["templateID"].ToString();
                dReport = new FastReport.Report();
                dReport = PrintPrepareParams(dReport);
                dReport.Prepare();//报表编译 
                dReport.PrintSettings.ShowDialog = false;//弹出框不显示
                if (!string.IsNullOrEmpty(reportTemplateDateObj["reportTemplate"]["printer"].ToString()))
                {
                    dReport.PrintSettings.Printer = reportTemplateDateObj["reportTemplate"]["printer"].ToString();
                }
                dReport.Prepare();

                PDFExport export = new PDFExport();
                dReport.Export(export, realPath);
                // ReadFromFile returns an empty string if reading fails and throws if the file
                // cannot be opened, which the catch here turns into error -1.
                PdfbufferStr = ReadFromFile(realPath);
            }
            catch (Exception ex)
            {
                errorCode = "-1";
                errorMessage = ex.Message;
            }
            finally
            {
                if (dReport != null) dReport.Dispose();
            }
            jObject.Add("errorCode", errorCode);
            jObject.Add("errorMessage", errorMessage);
            jObject.Add("base64Str", PdfbufferStr);
            return jObject.ToString();
        }

        [STAThread]
        public DataSet JsonToDataSet()
        {
            DataSet ds;
            try
            {
                // Null or empty data becomes an empty DataSet, so a report can still be built from
                // a template alone.
                if (dataResultObj == null)
                {
                    ds = JsonConvert.DeserializeObject<System.Data.DataSet>("{}");
                }
                else
                {
                    if (dataResultObj.ToString() == "")
                    {
                        ds = JsonConvert.DeserializeObject<System.Data.DataSet>("{}");
                    }
                    else
                    {
                        // Json.NET makes one DataTable per top-level array property, named after
                        // the property, such as params and params2.
                        ds = JsonConvert.DeserializeObject<System.Data.DataSet>(dataResultObj.ToString());
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ds;
        }
        /// <summary>
        /// Ignores the report passed in apart from disposing it, and returns a new one. Callers
        /// must use the return value, as Printdata, PrintPDF and PreviewForm_Load do.
        /// </summary>
        [STAThread]
        public FastReport.Report PrintPrepareParams(FastReport.Report dReport)
        {
            DataSet ds = JsonToDataSet();
            // Throws if the template object lacks reportTemplate, so reportTemplateDateObj must be
            // set before any caller runs.
            string reportxmlstring = reportTemplateDateObj["reportTemplate"]["reportTemplate"].ToString();
            //****终端加载语言包----start-----
            string FRL = "Chinese (Simplified).frl";
            string path = System.Windows.Forms.Application.StartupPath;
            // The language file is expected under service\plugins\FastReport below the
            // application's startup folder.
            path = path + @"\service\plugins\FastReport\" + FRL;
            Res.LoadLocale(path);
            //****终端加载语言包----end-----

            // 传入的报表被新报表替换,先释放
            if (dReport != null) dReport.Dispose();
            dReport = new FastReport.Report();
            // The dictionary is emptied before the template loads, so its data sources come from
            // the template and from RegisterData below.
            dReport.Dictionary.Clear();

            // An empty template string leaves a blank report that holds only the registered data.
            if (!string.IsNullOrEmpty(reportxmlstring))
            {
                OpenReport(dReport, reportxmlstring);
            }
            dReport.RegisterData(ds);
            for (int i = 0; i < ds.Tables.Count; i++)
            {
                // Each table is looked up by its DataSet name and enabled so that it is available
                // in the report.
                dReport.GetDataSource(ds.Tables[i].TableName).Enabled = true;
            }
            return dReport;
        }

        void OpenReport(FastReport.Report report, string reportxmlstring)
        {
            using (MemoryStream reportStream = new MemoryStream(Encoding.UTF8.GetBytes(reportxmlstring)))
            {
                report.Load(reportStream);
            }
        }

        /// <summary>
        /// Converts a JSON array of objects into one DataTable whose columns come from the object
        /// with the most keys. For example, for [{"a":1,"b":"x"},{"a":2}] the columns are a as
        /// decimal and b as string, and the second row leaves b empty.
        /// </summary>
        public DataTable JsonToDataTable(string strJson)
        {
            DataTable dt = new DataTable();
            try
            {
                JavaScriptSerializer sampleBody = new JavaScriptSerializer();
                // Lifts the serializer's default limit on input length.
                sampleBody.MaxJsonLength = Int32.MaxValue;
                ArrayList arrayList = sampleBody.Deserialize<ArrayList>(strJson);

                //创建表头
                if (arrayList.Count > 0)
                {
                    var maxKeysCount = GetArrayListMaxKeysCount(arrayList);
                    foreach (Dictionary<string, object> dictionary in arrayList)
                    {
                        // If an object with no keys turns up while searching for the widest
                        // object, the method returns the still empty table.
                        if (dictionary.Keys.Count() == 0)
                        {
                            return dt;
                        }
                        // Only the first object with the maximum key count sets the columns; break
                        // stops the search there.
                        if (dt.Columns.Count == 0 && dictionary.Keys.Count() == maxKeysCount)
                        {
                            foreach (string key in dictionary.Keys)
                            {
                                if (dictionary[key] != null)
                                {
                                    if (dictionary[key].GetType() == typeof(Int32))
                                    {
                                        // Int32 values are typed as decimal columns, and null
                                        // values get string columns.
                                        dt.Columns.Add(key, typeof(decimal));
                                    }
                                    else
                                        dt.Columns.Add(key, dictionary[key].GetType());
                                }
                                else
                                    dt.Columns.Add(key, typeof(string));
                            }
                            break;
                        }
                    }

                    //增加内容
                    foreach (Dictionary<string, object> dictionary in arrayList)
                    {
                        DataRow dataRow = dt.NewRow();
                        foreach (string key in dictionary.Keys)
                        {
                            // Null values are skipped and stay DBNull. A key missing from the
                            // columns makes the row indexer throw, so every key must appear in the
                            // widest object.
                            if (dictionary[key] != null) dataRow[key] = dictionary[key];
                        }
                        dt.Rows.Add(dataRow);
                        // AcceptChanges after each row marks that row as unchanged.
                        dt.AcceptChanges();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Returns 0 for an empty list. Each element must be a Dictionary&lt;string, object&gt;, or
        /// the loop throws.
        /// </summary>
        public static int GetArrayListMaxKeysCount(ArrayList sampleList)
        {
            try
            {
                var maxKeysCount = 0;
                foreach (Dictionary<string, object> dictionary in sampleList)
                {
                    var count = dictionary.Keys.Count();
                    if (count > maxKeysCount)
                    {
                        maxKeysCount = count;
                    }
                }
                return maxKeysCount;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Reads the whole file into memory and returns it as base64. Read errors yield an empty
        /// string, while failing to open the file throws to the caller.
        /// </summary>
        static string ReadFromFile(string fileurl)
        {
            FileStream fs = new FileStream(fileurl, FileMode.Open);
            string resut = "";
            try
            {
                fs.Seek(0, SeekOrigin.Begin);
                byte[] fileBuffer = new byte[fs.Length];
                int iFileLen = Convert.ToInt32(fs.Length);
                fs.Read(fileBuffer, 0, iFileLen);
                resut = Convert.ToBase64String(fileBuffer);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The stream is closed in finally even when reading fails.
                fs.Close();
            }
            return resut;
        }

    }

}
