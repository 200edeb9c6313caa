/*
 * Drives FastReportDll.FastReport end to end through its JSON string interface. Call builds the
 * request from the design flag, template code, inline data or query parameters and the HIS
 * address, then parses the JSON reply. When the library shows a message box or a form, a helper
 * thread from Ui reads and closes that window. That thread is started before the call and joined
 * after it, so both the reply and the window's text are ready for the asserts. Print tests send
 * printer output to a fresh temp folder through FASTREPORT_PRINTER_DIR and count the files written
 * there.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using FastReport.Design.StandardDesigner;
using FastReport.Preview;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace FastReportFrom.Tests
{
    /// <summary>FastReportDll.FastReport against the stand-in HIS service (tests/run.sh starts it).</summary>
    public class FastReportDllTests
    {
        /// <summary>
        /// Builds one request with a single params entry, where fastReportCode doubles as printCode
        /// and dataURL points at port 18080 with url his and token t. An empty string for
        /// dataResult or dataParams is sent as an empty value, not left out, and the no-data test
        /// relies on that.
        /// </summary>
        static JObject Call(string designFlag, string fastReportCode, JToken dataResult, JToken dataParams, string pdfName = "", string logFlag = "N")
        {
            var input = new JObject {
                { "params", new JArray { new JObject {
                    { "designFlag", designFlag }, { "logFlag", logFlag }, { "pdfName", pdfName },
                    { "reportparams", new JObject {
                        { "params", new JArray { new JObject { { "fastReportCode", fastReportCode }, { "hospID", "H1" }, { "printCode", fastReportCode }, { "templateID", "" } } } },
                        { "code", "01040306" } } },
                    { "dataResult", dataResult }, { "dataParams", dataParams },
                    { "dataURL", new JObject { { "dataIP", "http://127.0.0.1:18080" }, { "urlAddress", "his" }, { "authorization", "t" } } } } } },
                { "session", new JArray() } };
            // A null dataResult leaves the field out of the request.
            if (dataResult == null) ((JObject)input["params"][0]).Remove("dataResult");
            // FastReport takes and returns JSON text, so the request is serialized here and the
            // reply is parsed back.
            return JObject.Parse(new FastReportDll().FastReport(input.ToString()));
        }

        /// <summary>Runs a call whose message box a user answers; returns the reply and the box's text.</summary>
        static (JObject reply, string box) Answering(Func<JObject> call)
        {
            string box = "";
            // The user thread waits for the box and stores its text in box. Joining before the
            // return makes that write visible to the caller.
            var user = new Thread(() => box = Ui.CloseMessageBox());
            user.Start();
            JObject reply = call();
            user.Join();
            return (reply, box);
        }

        /// <summary>
        /// Inline dataResult with one SettlementInfo table of a single row, so a test can look for
        /// its setl_id in the output.
        /// </summary>
        static JObject Settlement(string setlId) =>
            new JObject { { "SettlementInfo", new JArray { new JObject { { "setl_id", setlId }, { "amt", 12.5 } } } } };

        [Fact]
        public void Pdf_ExportsTheDataAndReturnsItAsBase64()
        {
            // With logFlag Y the call is logged under the program's service folder.
            string service = Path.Combine(System.Windows.Forms.Application.StartupPath, "service");
            // The folder is created before the call and deleted recursively at the end, taking the
            // log with it. The log file is named after the current date in yyyyMMdd form plus
            // .log.
            Directory.CreateDirectory(service);
            string log = Path.Combine(service, "log", DateTime.Now.ToString("yyyyMMdd") + ".log");

            JObject reply = Call("PDF", "T_PDF", Settlement("S-77"), "", "t.pdf", "Y");

            Assert.Equal("0", (string)reply["errorCode"]);
            // The base64 body decodes to the PDF bytes, and ASCII decoding is enough to check the
            // %PDF header and find the setl_id text.
            string pdf = Encoding.ASCII.GetString(Convert.FromBase64String((string)reply["base64Str"]));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("S-77", pdf);
            Assert.Contains("S-77", File.ReadAllText(log));
            Directory.Delete(service, true);
        }

        [Fact]
        public void Print_PrintsAsManyTimesAsTheTemplateSays()
        {
            // A unique folder per test keeps other print tests' files out of the count. The
            // environment variable is process-wide, so it stays set for later tests in the same
            // process.
            string dir = Path.Combine(Path.GetTempPath(), "printer-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("FASTREPORT_PRINTER_DIR", dir);

            JObject reply = Call("N", "TwiceDemo", Settlement("S-2"), "");

            Assert.Equal("0", (string)reply["errorCode"]);
            // Exactly two printed files must contain the setl_id.
            Assert.Equal(2, Directory.GetFiles(dir).Count(f => File.ReadAllText(f).Contains("S-2")));
        }

        [Fact]
        public void Preview_ShowsTheDataInThePreviewForm()
        {
            string pages = null;
            // The thread waits for the PreviewForm, reads the text of its preview pages, then
            // closes the form.
            var user = new Thread(() => Ui.OnForm("PreviewForm", f => { pages = Ui.Field<PreviewControl>(f, "previewControl1").PagesText; f.Close(); }));
            user.Start();
            JObject reply = Call("N", "PreviewDemo", Settlement("S-3"), "");
            user.Join();

            Assert.Equal("0", (string)reply["errorCode"]);
            Assert.Contains("S-3", pages);
        }

        [Fact]
        public void ErrorPaths_AreReportedWithTheirReason()
        {
            // An empty input string yields an error reply with no box to answer, so it is called
            // directly rather than through Answering.
            JObject empty = JObject.Parse(new FastReportDll().FastReport(""));
            Assert.Equal("调用FastReport入参inParams不能为空", (string)empty["errorMessage"]);

            var noName = Answering(() => Call("PDF", "T_PDF", Settlement("S-4"), ""));
            Assert.Equal("PDF 的文件名pdfName 不能为空", (string)noName.reply["errorMessage"]);
            Assert.Contains("pdfName", noName.box);

            // A pdfName that climbs out of its folder with .. is refused as invalid.
            var outside = Answering(() => Call("PDF", "T_PDF", Settlement("S-4"), "", "..\\x.pdf"));
            Assert.Equal("PDF 的文件名pdfName 不合法", (string)outside.reply["errorMessage"]);

            // Empty strings for both dataResult and dataParams count as having no data source at
            // all.
            var noData = Answering(() => Call("N", "T_PRINT", "", ""));
            Assert.Equal("-1", (string)noData.reply["errorCode"]);
            Assert.Equal("dataResult,dataParams 数据源不能同时为空", (string)noData.reply["errorMessage"]);

            // A query whose params row is empty fails, and the box must show exactly the text
            // placed in errorMessage.
            var badQuery = Answering(() => Call("N", "T_PRINT", "", new JObject { { "code", "01040308" }, { "params", new JArray { new JObject() } } }));
            Assert.Equal("-1", (string)badQuery.reply["errorCode"]);
            Assert.Equal((string)badQuery.reply["errorMessage"], badQuery.box);

            // The reply must carry the .NET number-format exception text in errorMessage.
            var badTimes = Answering(() => Call("N", "BadTimesDemo", Settlement("S-4"), ""));
            Assert.Equal("-1", (string)badTimes.reply["errorCode"]);
            Assert.Contains("Input string was not in a correct format", (string)badTimes.reply["errorMessage"]);
        }

        [Fact]
        public void Print_FetchesTheDataWithDataParamsAndPrints()
        {
            string dir = Path.Combine(Path.GetTempPath(), "printer-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("FASTREPORT_PRINTER_DIR", dir);
            var dataParams = new JObject { { "code", "01040308" },
                { "params", new JArray { new JObject { { "Templates", "SELECT fastReportCode FROM print_template" } } } } };

            // Passing null drops dataResult, so the data can only come from the query in
            // dataParams. The printed output must show the Templates table and a row holding
            // T_PRINT.
            JObject reply = Call("N", "T_PRINT", null, dataParams);

            Assert.Equal("0", (string)reply["errorCode"]);
            // Single also asserts that only one print was made.
            string printed = File.ReadAllText(Directory.GetFiles(dir).Single());
            Assert.Contains("[Templates]", printed);
            Assert.Contains("T_PRINT", printed);
        }

        [Fact]
        public void Design_SavesTheTemplateOnceToTheHisService()
        {
            string[] saved = new string[2];
            // Each round edits the same template so it carries its round number, then saves it
            // through the designer. The PDF export after the loop shows that the last save won.
            for (int round = 0; round < 2; round++)
            {
                // A per-iteration copy, because the for variable is shared and the thread could
                // otherwise read a later value of round.
                int r = round;
                var user = new Thread(() =>
                {
                    Ui.OnForm("DesignForm", f =>
                    {
                        var designer = Ui.Field<DesignerControl>(f, "designerControl1");
                        designer.TemplateText = "<Report Text=\"Saved " + r + "\"/>";
                        // BeginInvoke runs SaveReport on the form's own thread without waiting, so
                        // this thread can go on to answer the box the save raises.
                        f.BeginInvoke(new Action(designer.SaveReport));
                    });
                    // The first box after saving holds the save result.
                    saved[r] = Ui.CloseMessageBox();
                    // A designer opened before must not save again.
                    if (Ui.CloseMessageBox(1500) != "") saved[r] += " (twice)";
                    Ui.OnForm("DesignForm", f => f.Close());
                });
                user.Start();
                JObject reply = Call("Y", "T_DESIGN", Settlement("S-1"), "");
                user.Join();
                Assert.Equal("0", (string)reply["errorCode"]);
            }

            Assert.Contains("保存成功", saved[0]);
            // Both rounds must show the same save message, which means round two got no (twice)
            // suffix.
            Assert.Equal(saved[0], saved[1]);
            // Exporting T_DESIGN as PDF uses the template saved last, so it must carry round 1's
            // text.
            string pdf = Encoding.ASCII.GetString(Convert.FromBase64String((string)Call("PDF", "T_DESIGN", Settlement("S-1"), "", "d.pdf")["base64Str"]));
            Assert.Contains("Saved 1", pdf);
        }
    }
}
