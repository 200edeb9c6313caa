/*
 * Drives the AgentFun, Download and PlatformDirectConnect entry points from start to finish and
 * checks the outcome in the reply, in the platform's transaction log, in the server's tables and
 * on disk. HisClient.Program.Call returns the raw reply string, and Host.Call returns the parsed
 * reply object. Logged reads back the newest logged call of a function number, so a test can see
 * exactly what went to the centre and what came back. A dialog or message box is answered on a
 * background task started before the call, because the call blocks until it closes. Shared state
 * such as the INI file or the working directory is put back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using TestSupport;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>AgentFun (analysis, Log, RecordUpload), Download and PlatformDirectConnect through the HIS client example, and inputs the code refuses.</summary>
    public class AgentDownloadDirectTests
    {
        /// <summary>The last centre call of a function the platform logged (09010021), its envelope and reply.</summary>
        static (JObject input, JObject output) Logged(string infno)
        {
            // ORDER BY ID DESC with [0] picks the newest row, so a test must read the log right
            // after its own call; when no row exists for the function, indexing [0] throws and the
            // test fails.
            var row = Host.Sql("SELECT InParam, OutParam FROM BS_MedInsuTransactionLog WHERE infno='" + infno + "' ORDER BY ID DESC")[0];
            // Both columns hold JSON text: input is the envelope sent and output is the centre's
            // reply, so callers go on through ["input"] or ["output"] inside them.
            return (JObject.Parse((string)row["InParam"]), JObject.Parse((string)row["OutParam"]));
        }

        [Fact]
        public void PreAndInProcessAnalysis_WithAnalysisOn_ShowsTheCentresWarningsAndSendsTheOperatorsAnswer()
        {
            // The INI file sits beside the business assembly, so its path comes from
            // InsuBusiness's assembly location rather than from the working folder.
            string ini = Path.Combine(Path.GetDirectoryName(typeof(InsuBusiness).Assembly.Location), "INSUConfigure.ini");
            string settings = File.ReadAllText(ini);
            // Only the isOpenAnalysis flag is switched on; the full original text is kept in
            // settings so the finally block can write back exactly what was there.
            File.WriteAllText(ini, settings.Replace("isOpenAnalysis=0", "isOpenAnalysis=1"));
            try
            {
                // OnForm waits for the named form, types the reason and clicks OK, and the task
                // asserts that the form appeared; it must be running before the call below, which
                // blocks until the dialog closes.
                var dialog = Task.Run(() => Assert.True(Ui.OnForm("PreAndInProcessAnalysisForm", f =>
                {
                    Ui.Field<TextBox>(f, "txtReason").Text = "医生确认用量";
                    Ui.Field<Button>(f, "btnOK").PerformClick();
                })));
                // 李四 (admID 1002) has 2 of 布洛芬缓释胶囊, over the rule's 1.
                string reply = HisClient.Program.Call("AgentFun", Host.Input("PreAndInProcessAnalysis", new JObject { { "admID", "1002" }, { "insuData", new JObject() } }).ToString());
                // Waiting on the task brings any assertion failure from the dialog thread into
                // this test.
                dialog.Wait();

                // An empty string is the reply AgentFun gives when the analysis completes.
                Assert.Equal("", reply);
                // 3101 is the analysis call; its first warning names rule R001, and that warning's
                // jr_id must come back in the 3103 answer.
                var warn = (JObject)Logged("3101").output["output"]["result"][0];
                Assert.Equal("R001", (string)warn["rule_id"]);
                var data = Logged("3103").input["input"]["data"];
                Assert.Equal(1, (int)data["warnType"]);
                // The single warning answered carries the 3101 jr_id, disposal way 1 and the
                // reason typed in the dialog; the comparison is on serialized JSON, so key order
                // counts as well.
                Assert.Equal(new JObject { { "warn_rslt_id", warn["jr_id"] }, { "dspo_way", "1" }, { "dspo_way_rea", "医生确认用量" } }.ToString(), data["warns"].Single().ToString());
            }
            finally
            {
                // Restoring in finally puts the original flag back even when an assertion above
                // failed.
                File.WriteAllText(ini, settings);
            }
        }

        [Theory]
        [InlineData("Log")]
        [InlineData("RecordUpload")]
        public void LogAndRecordUpload_ShowTheirNameAndReturnNothing(string businessType)
        {
            // The box is closed on a background task that returns its text, so each business type
            // can be checked for showing its own name.
            var box = Task.Run(() => Ui.CloseMessageBox());
            string reply = HisClient.Program.Call("AgentFun", Host.Input(businessType).ToString());

            // box.Result blocks until a box was closed, so this also proves that one was shown.
            Assert.Equal(businessType, box.Result);
            Assert.Equal("", reply);
        }

        [Fact]
        public void DirectoryDownload_FetchesSavesAndUnzipsTheCatalogueFile()
        {
            // The HIS client's working folder receives the unzipped catalogue.
            string cwd = Environment.CurrentDirectory, work = Path.Combine(Path.GetTempPath(), "his-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            // The working directory is process-wide, so it is restored in finally straight after
            // the call, before any assertion can throw.
            Environment.CurrentDirectory = work;
            JObject reply;
            try
            {
                // Function 1301 with ver 0 asks for the catalogue from its first version.
                reply = Host.Call("Download", Host.Input("DirectoryDownload", new JObject { { "funNO", "1301" }, { "data", new JObject { { "ver", "0" } } } }));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }

            Assert.Equal(0, (int)reply["errorCode"]);
            // The returned path is normalised to forward slashes before its last segment is taken
            // as the download's name.
            string folder = ((string)reply["filePath"]).Replace('\\', '/');
            string name = Path.GetFileName(folder);
            // The unzipped folder is created under Download in the working folder set above.
            Assert.Equal(Path.Combine(work, "Download", name), folder);
            // The zip itself is kept under Download beside the business assembly, apart from the
            // folder it is unzipped into.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(typeof(InsuBusiness).Assembly.Location), "Download", name + ".zip")));
            // Each catalogue line is tab-separated with the list code first; the test checks both
            // the three codes and their order.
            var codes = File.ReadAllLines(Path.Combine(folder, name + ".txt")).Select(l => l.Split('\t')[0]);
            Assert.Equal(new[] { "XJ01CAA040A001010100000", "XM01AEB012E001010100000", "XV06DXX000A001010100000" }, codes);
        }

        [Fact]
        public void DictionayDownload_CallsTheFunctionItIsGiven()
        {
            // DictionayDownload passes funNO through, so one business type reaches both 1901, a
            // dictionary by type, and 1312, a catalogue query by code.
            var dictionary = Host.Call("Download", Host.Input("DictionayDownload", new JObject { { "funNO", "1901" }, { "data", new JObject { { "type", "insutype" } } } }));
            var catalogue = Host.Call("Download", Host.Input("DictionayDownload", new JObject { { "funNO", "1312" }, { "data", new JObject { { "hilist_code", "XJ01CAA040A001010100000" } } } }));

            // The insutype dictionary holds exactly two values, in this order.
            Assert.Equal(new[] { "310", "390" }, dictionary["output"]["list"].Select(x => (string)x["value"]));
            Assert.Equal("阿莫西林胶囊", (string)catalogue["output"]["data"].Single()["hilist_name"]);
        }

        [Fact]
        public void StockFunctions_3501To3507_ReachTheCentresAFunctionWithTheReshapedRecord()
        {
            // A random batch prefix keeps this run's stock rows apart from earlier runs in the
            // same database.
            string code = "XJ01CAA040A001010100000", b = "B" + Guid.NewGuid().ToString("N").Substring(0, 8) + "-";
            // Stock wraps one PlatformDirectConnect call on interface 43, puts the record under
            // the node name the function expects, asserts success and returns the centre's output.
            JObject Stock(string funNO, string node, JObject rec)
            {
                var reply = Host.Call("PlatformDirectConnect", Host.Input("PlatformDirectConnect", new JObject { { node, rec } },
                    new JObject { { "funNO", funNO }, { "interfaceinfo", new JObject { { "ID", "43" } } } }));
                Assert.Equal(0, (int)reply["errorCode"]);
                return (JObject)reply["result"]["output"];
            }
            double Count(JObject output) => (double)output["stock"][0]["inv_cnt"];

            // The count accumulates over the calls for one code: 100 stocked, +10 changed, +20
            // purchased, −5 returned to the supplier, −3 sold, +1 sale returned, giving 100, 110,
            // 130, 125, 122, 123.
            Assert.Equal(100, Count(Stock("3501", "invinfo", new JObject { { "med_list_codg", code }, { "fixmedins_bchno", b + "1" }, { "inv_cnt", 100 }, { "invdate", "2024-06-01" } })));
            Assert.Equal(110, Count(Stock("3502", "invinfo", new JObject { { "med_list_codg", code }, { "fixmedins_bchno", b + "2" }, { "inv_chg_type", "101" }, { "cnt", 10 } })));
            Assert.Equal(130, Count(Stock("3503", "purcinfo", new JObject { { "med_list_codg", code }, { "fixmedins_bchno", b + "3" }, { "purc_retn_cnt", 20 }, { "prodentp_name", "某药厂" } })));
            Assert.Equal(125, Count(Stock("3504", "purcinfo", new JObject { { "med_list_codg", code }, { "fixmedins_bchno", b + "4" }, { "purc_retn_cnt", 5 } })));
            Assert.Equal(122, Count(Stock("3505", "selinfo", new JObject { { "med_list_codg", code }, { "fixmedins_bchno", b + "5" }, { "sel_retn_cnt", 3 }, { "setl_id", "" }, { "rtal_docno", "D5" } })));
            Assert.Equal(123, Count(Stock("3506", "selinfo", new JObject { { "med_list_codg", code }, { "fixmedins_bchno", b + "5" }, { "sel_retn_cnt", 1 }, { "setl_id", "" }, { "rtal_docno", "D6" }, { "init_rtal_docno", "D5" } })));
            // 3507 deletes by batch number; b5-1 is the batch the 3506 return was stored under, as
            // the check on ret below shows.
            Assert.Equal("删除1条", (string)Stock("3507", "data", new JObject { { "fixmedins_bchno", b + "5-1" } })["msgRslt"]);

            // Each function is sent on to the centre as the matching A function, reshaped:
            // trdn_flag goes out as 1, manu_lotnum defaults to empty, and prodentp_name becomes
            // prdr_name.
            Assert.Equal("1", (string)Logged("3501A").input["input"]["invinfoDetail"][0]["trdn_flag"]);
            Assert.Equal("", (string)Logged("3502A").input["input"]["invinfoDetail"][0]["manu_lotnum"]);
            Assert.Equal("某药厂", (string)Logged("3503A").input["input"]["purcinfoDetail"][0]["prdr_name"]);
            var ret = Logged("3506A").input["input"]["selinfoDetail"][0];
            // The sale return goes out under batch b5-1, with the original docno D5 as rtal_docno
            // and hi_feesetl_type 0.
            Assert.Equal((b + "5-1", "D5", "0"), ((string)ret["fixmedins_bchno"], (string)ret["rtal_docno"], (string)ret["hi_feesetl_type"]));
        }

        [Fact]
        public void Stock3501_OnInterface43_ReachesTheCityStockLedger_WithoutCityKeysItFails()
        {
            string batch = "B43-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var input = Host.Input("PlatformDirectConnect", new JObject { { "invinfo", new JObject { { "med_list_codg", "XJ01CAA040A001010100000" },
                { "fixmedins_bchno", batch }, { "inv_cnt", 40 }, { "invdate", "2024-06-01" } } } }, new JObject { { "funNO", "3501" }, { "interfaceinfo", new JObject { { "ID", "43" } } } });

            // On interface 43 the 3501 reaches the city ledger, which the jxc_stock row with delta
            // 40 shows below.
            var reply = Host.Call("PlatformDirectConnect", input);
            // interface 1 holds no city platform keys: the city call fails, and the centre's 3501A is not sent
            input["interfaceinfo"]["ID"] = "1";
            // A new batch number keeps the failed attempt's rows apart from the successful one.
            input["params"][0]["invinfo"]["fixmedins_bchno"] = batch + "-1";
            var failed = Host.Call("PlatformDirectConnect", input);

            Assert.Equal(0, (int)reply["errorCode"]);
            Assert.Equal(40, (double)Host.Sql($"SELECT delta FROM jxc_stock WHERE fixmedins_bchno='{batch}' AND infno='3501'").Single()["delta"]);
            Assert.Equal(-1, (int)failed["errorCode"]);
            // No center_stock row for the second batch shows that 3501A was not sent once the city
            // call had failed.
            Assert.Empty(Host.Sql($"SELECT 1 FROM center_stock WHERE fixmedins_bchno='{batch}-1'"));
        }

        [Fact]
        public void DirectConnect_LooksUpCodesAndPassesOtherFunctionsToTheCentre()
        {
            // I2002 is answered by the code lookup: hospital list code Y0001 maps to the catalogue
            // code checked below.
            var lookup = Host.Call("PlatformDirectConnect", Host.Input("PlatformDirectConnect", new JObject { { "medins_list_codg", "Y0001" } }, new JObject { { "funNO", "I2002" } }));
            var person = Host.Call("PlatformDirectConnect", Host.Input("PlatformDirectConnect",
                new JObject { { "data", new JObject { { "mdtrt_cert_type", "02" }, { "mdtrt_cert_no", "420106195611030022" } } } }, new JObject { { "funNO", "1101" } }));

            Assert.Equal(0, (int)lookup["errorCode"]);
            Assert.Equal("XJ01CAA040A001010100000", (string)lookup["result"]["output"]["data"].Single()["hilist_code"]);
            Assert.Equal(0, (int)person["errorCode"]);
            Assert.Equal("李四", (string)person["result"]["output"]["baseinfo"]["psn_name"]);
            // 1101 is passed to the centre as given, so the logged envelope carries the
            // certificate number sent.
            Assert.Equal("420106195611030022", (string)Logged("1101").input["input"]["data"]["mdtrt_cert_no"]);
        }

        [Fact]
        public void InputsTheCodeRefuses_SayWhy()
        {
            var noInterface = Host.Input("Log");
            // Without interfaceinfo the input cannot be parsed, and parseInparam's message reports
            // it.
            noInterface.Remove("interfaceinfo");
            // A 3501 record with only a code and trdn_flag; its refusal message names trdn_flag.
            var badStock = Host.Input("PlatformDirectConnect", new JObject { { "invinfo", new JObject { { "med_list_codg", "X" }, { "trdn_flag", "1" } } } }, new JObject { { "funNO", "3501" } });

            var missing = Host.Call("AgentFun", noInterface);
            var unknown = Host.Call("AgentFun", Host.Input("NoSuchJob"));
            var malformed = Host.Call("PlatformDirectConnect", badStock);
            var unknownFunction = Host.Call("PlatformDirectConnect", Host.Input("PlatformDirectConnect", new JObject(), new JObject { { "funNO", "9999" } }));

            // All four refusals come back as errorCode −1 in a reply rather than as an exception.
            Assert.Equal(new[] { -1, -1, -1, -1 }, new[] { missing, unknown, malformed, unknownFunction }.Select(r => (int)r["errorCode"]));
            Assert.Matches("^提示：parseInparam 解析入参异常：.+", (string)missing["errorMessage"]);
            Assert.Equal("AgentFun 交易提示：传入的业务编码不对！", (string)unknown["errorMessage"]);
            Assert.Matches("^提示：parsejoParam 解析入参异常1：.*trdn_flag", (string)malformed["errorMessage"]);
            Assert.Contains("9999", (string)unknownFunction["errorMessage"]);
        }
    }
}
