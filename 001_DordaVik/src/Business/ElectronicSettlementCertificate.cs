/*
 * Prepares and sends electronic settlement certificate uploads and related queries through HIS,
 * insurance and center services. Convert4901Input drives the main path: it converts the source
 * object, has SaveXML write each voucher's XML into a per-certificate folder under SavePath,
 * downloads the PDF into that folder, zips the folder and embeds the archive as base64 along with
 * a batch number. SaveXML leaves the certificate number, folder and file names in instance fields
 * that the later steps read. So SavePath must be set first, and the steps must run in that order
 * on one instance. The other public methods each wrap their input under a service code and return
 * the service reply.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;
using DordaVik.Variables;
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace DordaVik.Business
{
    public class ElectronicSettlementCertificate
    {
        InvokeHelper invoker = new InvokeHelper();
        MIIrisServices mIs = new MIIrisServices();
        /// <summary>
        /// Certificate number of the last voucher SaveXML handled; it is public so callers can read
        /// it after Convert4901Input.
        /// </summary>
        public string ecSettlCertNo;
        /// <summary>
        /// Batch number set by the last Convert4901Input call that got past the PDF download.
        /// </summary>
        public string upldBchno;
        /// <summary>
        /// These paths and names are overwritten on each pass of SaveXML's loop and read afterwards
        /// by Convert4901Input.
        /// </summary>
        private string xmlPath;
        private string folderPath;
        private string xmlName;
        private string pdfName;
        private string savePath;
        public ElectronicSettlementCertificate()
        {
        }
        public string SavePath
        {
            get { return savePath; }
            // Rejects null or empty values and creates the folder at once, so later writes under
            // it find the root; the subfolders are made by SaveXML.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("路径不能为空", nameof(value));
                }

                savePath = value;
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
            }
        }
        public JObject Get4901Input(JObject joIn)
        {
            // Wraps joIn with setIrisInpar under the given code, sends it to the HIS service and
            // returns the reply as is.
            return invoker.invokeHISService(JsonHelper.setIrisInpar("05110041", joIn).ToString(), "获取该数电号对应的数电入参");
        }
        /// <summary>
        /// Behaves like DownloadPdfFile but awaits the request and body instead of blocking.
        /// </summary>
        private async Task<bool> DownloadPdfFileAsync(string url, string filePath)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    HttpResponseMessage response = await httpClient.GetAsync(url);

                    if (response.IsSuccessStatusCode)
                    {

                        // 将 PDF 文件保存到本地
                        byte[] fileBytes = await response.Content.ReadAsByteArrayAsync();
                        File.WriteAllBytes(filePath, fileBytes);

                        return true;
                    }
                    else
                    {
                        Console.WriteLine($"无法下载文件，状态码：{response.StatusCode}");
                        return false;
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("下载过程中发生错误：" + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Blocks on .Result for both the request and the body. A non-success status or any
        /// exception, from the network or from the file write, is printed to the console and turned
        /// into false, so callers see only success or failure.
        /// </summary>
        private bool DownloadPdfFile(string url, string filePath)
        {
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    HttpResponseMessage response = httpClient.GetAsync(url).Result;

                    if (response.IsSuccessStatusCode)
                    {

                        // 将 PDF 文件保存到本地
                        byte[] fileBytes = response.Content.ReadAsByteArrayAsync().Result;
                        // Overwrites any existing file at filePath.
                        File.WriteAllBytes(filePath, fileBytes);

                        return true;
                    }
                    else
                    {
                        Console.WriteLine($"无法下载文件，状态码：{response.StatusCode}");
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("下载过程中发生错误：" + ex.Message);
                return false;
            }
        }
        private void SaveXML(JArray jaXML)
        {
            // Each pass overwrites the shared fields, so after the loop they describe only the
            // last voucher. An empty array writes nothing and leaves the fields as they were.
            foreach (JObject xml in jaXML)
            {
                ecSettlCertNo = JsonHelper.getDestValue(xml, "tktextinfo.billInfo.elecSetlCertNo");
                string setlId = JsonHelper.getDestValue(xml, "tktextinfo.mdtrtInfo.setlId");
                xmlName = ecSettlCertNo + "-extinfo.xml";
                pdfName = ecSettlCertNo + ".pdf";
                // The layout is SavePath\ElecXml\<certificate no>\<certificate no>-extinfo.xml;
                // for number A1 the file is ElecXml\A1\A1-extinfo.xml.
                folderPath = savePath +"\\ElecXml\\"+ ecSettlCertNo;
                xmlPath = savePath + "\\ElecXml\\" + ecSettlCertNo + "\\" + xmlName;
                // 判断文件夹是否存在，如果不存在则创建
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                XmlHelper xmlHelper = new XmlHelper();
                string rawXml = xmlHelper.ToXML(xml.ToString());
                // Parsing the converted text checks that it is well-formed XML, so a malformed
                // result throws here before any file is written.
                XElement root = System.Xml.Linq.XElement.Parse(rawXml);
                string xmlText = xmlHelper.setInput(root);

                // 写入XML内容
                File.WriteAllText(xmlPath, xmlText, Encoding.UTF8);
            }
        }
        private void CompressFolderToZIP(string sourceFolderPath, string zipFilePath)
        {
            if (!Directory.Exists(sourceFolderPath))
            {
                throw new DirectoryNotFoundException("源文件夹不存在: " + sourceFolderPath);
            }

            try
            {
                // FileMode.Create replaces an existing zip of the same name. The zip is written
                // beside the source folder rather than inside it, so it never packs itself.
                using (FileStream fs = new FileStream(zipFilePath, FileMode.Create))
                using (ZipArchive archive = new ZipArchive(fs, ZipArchiveMode.Create, true))
                {
                    AddFolderToZip(archive, sourceFolderPath, "");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including file reads inside AddFolderToZip, surfaces as a plain
                // Exception that carries only the original message.
                throw new Exception("压缩文件夹时发生错误: " + ex.Message);
            }

        }
        /// <summary>
        /// Adds every file of folderPath under basePath, then recurses into each subfolder with
        /// that subfolder's name appended. The archive therefore keeps the folder tree relative to
        /// the top folder, and the empty basePath at the top puts the top folder's files at the
        /// archive root.
        /// </summary>
        static void AddFolderToZip(ZipArchive archive, string folderPath, string basePath)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(folderPath);

            // 添加文件夹中的文件到 ZIP 压缩包
            foreach (FileInfo file in dirInfo.GetFiles())
            {
                string entryName = Path.Combine(basePath, file.Name);
                ZipArchiveEntry entry = archive.CreateEntry(entryName);

                using (FileStream fileStream = file.OpenRead())
                using (Stream entryStream = entry.Open())
                {
                    fileStream.CopyTo(entryStream);
                }
            }

            // 递归添加子文件夹的内容到 ZIP 压缩包
            foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
            {
                string subFolderPath = Path.Combine(folderPath, subDir.Name);
                string subBasePath = Path.Combine(basePath, subDir.Name);
                AddFolderToZip(archive, subFolderPath, subBasePath);
            }
        }
        private string ZipTobase64(string path)
        {
            // 读取文件内容
            byte[] bytes = File.ReadAllBytes(path);

            // 将字节数组转换为 Base64 字符串
            return Convert.ToBase64String(bytes);
        }
        /// <summary>
        /// Accepts values up to 86400. D5 left-pads with zeros, so 3725 becomes "03725", and 86400
        /// still fits in five digits.
        /// </summary>
        private string FormatToFiveDigits(int seconds)
        {
            // 检查秒数是否在一天内
            if (seconds > 86400) throw new ArgumentOutOfRangeException("秒", "一天的秒数不能超过86400");
            return seconds.ToString("D5");
        }
        /// <summary>
        /// Appends the seconds since today's midnight to today's date. At 01:02:05 that is 3725
        /// seconds, giving yyyyMMdd followed by 03725, thirteen characters in all. Calls within the
        /// same second return the same value.
        /// </summary>
        private string GetSeqNoBySecondStamp()
        {
            DateTime dateTime = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
            TimeSpan ts = DateTime.Now - dateTime;
            int time = (int)ts.TotalSeconds;
            return DateTime.Now.ToString("yyyyMMdd") + FormatToFiveDigits(time);
        }
        /// <summary>
        /// Builds the upload input: saves each voucher as XML, downloads the PDF, zips the folder,
        /// and puts the base64 archive, file name, incremented count and a fresh batch number into
        /// the returned object; a failed PDF download returns an error object (errorCode,
        /// errorMessage) instead. Reads fields set by SaveXML, so the order of steps matters.
        /// </summary>
        public JObject Convert4901Input(JObject joSource)
        {
            JObject joIn = mIs.convertEcSettlUploadInpar(joSource);
            // The "data" member of the converted object holds the upload fields plus the xml array
            // and pdfUrl used below.
            JObject jo = JObject.Parse(JsonHelper.getDestValue(joIn, "data"));
            SaveXML(JArray.Parse(JsonHelper.getDestValue(jo, "xml")));
            string pdfUrl = JsonHelper.getDestValue(jo, "pdfUrl");
            // The PDF goes into the folder set by the last voucher SaveXML wrote, so with several
            // vouchers only the last folder gets it and is zipped. A failed download returns an
            // error object in place of the input, so no archive without the PDF is uploaded.
            if (!DownloadPdfFile(pdfUrl, folderPath + "\\" + pdfName))
            {
                return JsonHelper.setExceptionJson(-1, "Convert4901Input", "电子结算凭证PDF下载失败：" + pdfUrl);
            }
            // The zip name comes from the ecSettlCertNo that SaveXML left behind.
            CompressFolderToZIP(folderPath, savePath + "\\ElecXml\\" + ecSettlCertNo + ".zip");

            jo["ftfileCompac"] = ZipTobase64(savePath + "\\ElecXml\\" + ecSettlCertNo + ".zip");
            jo["filename"] = ecSettlCertNo + ".zip";
            // Adds one to the count taken from the source, so "2" becomes 3; int.Parse throws if
            // the field is missing or is not an integer.
            jo["elecSetlCertCnt"] = int.Parse(jo["elecSetlCertCnt"].ToString()) + 1;

            upldBchno = GetSeqNoBySecondStamp();
            jo["upldBchno"] = upldBchno;
            // The raw XML array and the URL are removed after use so they do not go out with the
            // upload input.
            jo.Remove("xml");
            jo.Remove("pdfUrl");
            return jo;
        }
        public JObject QueryEcSettlCertList(JObject joIn)
        {
            JObject result = invoker.invokeHISService(JsonHelper.setIrisInpar("05110040", joIn).ToString(), "查询某时间段内或某患者电子结算凭证清单");
            // A nonzero return code from parseIrisRtnValue passes the HIS reply back unchanged.
            // Otherwise the list in data is forwarded as an array to the insurance service, under
            // the same code MatchUploadRecord uses.
            if (JsonHelper.parseIrisRtnValue(result, out string RtnMsg) != 0) { return result; }
            else
            {
                JArray ja = JArray.Parse(JsonHelper.getDestValue(result, "data"));
                return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010128", ja).ToString(), "根据传入的电子凭证记录匹配上传记录表");
            }
        }
        public JObject MatchUploadRecord(JObject joIn)
        {
            return invoker.invokeInsuService(JsonHelper.setIrisInpar("09010128", joIn).ToString(), "根据传入的电子凭证记录匹配上传记录表");
        }
        public JObject Update(JObject joIn)
        {
            // After wrapping, the first session entry's user and hospital IDs are overwritten, the
            // hospital ID with Global.inf.hospitalDr, whatever setIrisInpar put there.
            JObject inPar = JsonHelper.setIrisInpar("02020007",joIn);
            inPar["session"][0]["userID"] = "166";
            inPar["session"][0]["hospID"] = Global.inf.hospitalDr;
            return invoker.invokeInsuService(inPar.ToString(), "更新通用记录表");
        }
        /// <summary>
        /// Each center call passes the same transaction code to both setCenterInpar and
        /// invokeCenterService; the 4905, 4902 and 5501 calls below follow the same pattern.
        /// </summary>
        public JObject Upload(JObject joIn)
        {
            return invoker.invokeCenterService("4901", JsonHelper.setCenterInpar("4901", joIn));
        }
        public JObject ReUpload(JObject joIn)
        {
            return invoker.invokeCenterService("4905", JsonHelper.setCenterInpar("4905", joIn));
        }
        public JObject QueryUploadResult(JObject joIn)
        {
            return invoker.invokeCenterService("4902", JsonHelper.setCenterInpar("4902", joIn));
        }
        public JObject QueryUploadStatus(JObject joIn)
        {
            return invoker.invokeCenterService("5501", JsonHelper.setCenterInpar("5501", joIn));
        }
    }
}
