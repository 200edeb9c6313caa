/*
 * Exercises the plug-in's foundation code: it drives the internal JsonHelper through reflection,
 * checking the request envelopes it builds and the codes it reads from replies, then covers a
 * TradeEnum code, the SM2/SM4 inventory round trip, a record's validation and INI reading. Every
 * test starts from the Global state the constructor sets. Several tests change that state on
 * purpose, and some assert on values the helper itself writes back into Global. Call, Center and
 * Parse keep the reflection out of the test bodies.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using DordaVik.Common;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using SM2Crypto.Lib;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>The rules the plug-in's foundation rests on: JsonHelper's envelopes, TradeEnum codes, the SM2/SM4 round trip, INI reading.</summary>
    public class FoundationTests
    {
        // JsonHelper is internal to DordaVik.dll, so it is called through reflection.
        static readonly Type J = typeof(Global).Assembly.GetType("DordaVik.Helper.JsonHelper");

        /// <summary>
        /// The overload is chosen from the runtime types of the arguments, so a JObject argument
        /// looks for a JObject-typed overload. A null argument would fail in GetType, and a name
        /// with no matching overload makes GetMethod return null, which fails on Invoke.
        /// </summary>
        static T Call<T>(string name, params object[] args) =>
            (T)J.GetMethod(name, args.Select(a => a.GetType()).ToArray()).Invoke(null, args);

        /// <summary>
        /// Uses the overload that returns envelope text and parses it, so tests can index the
        /// fields.
        /// </summary>
        static JObject Center(string infno, object input) => JObject.Parse(Call<string>("setCenterInpar", infno, input));

        static (int code, string msg) Parse(string name, string reply)
        {
            // The second slot receives the method's out message: reflection copies out values back
            // into the argument array, which is why the array is kept and read after Invoke.
            var args = new object[] { JObject.Parse(reply), null };
            int code = (int)J.GetMethod(name).Invoke(null, args);
            return (code, (string)args[1]);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each Fact starts from these Global values
        /// even though earlier tests changed the statics.
        /// </summary>
        public FoundationTests()
        {
            // Hospital 7 with interface 0 is the plain case: cainfo passes through unchanged and
            // the area code stays 420102.
            Global.inf = new InterfaceInfo { hospitalDr = 7, interfaceDr = 0, areaCode = "420102", hospitalNO = "H001", hospitalName = "Test Hospital",
                dev_safe_info = "safe", cainfo = "ca-config" };
            Global.pat = new Patients { insuplc_admdvs = "420105" };
            Global.user = new UserInfo { ID = "U9", name = "Operator" };
            Global.curEvt = new CurrentEvent { mac = "00-11-22-33-44-55", signno = "SIGN1", jaSession = new JArray(new JObject { { "userID", "U9" } }) };
        }

        [Fact]
        public void SetCenterInpar_WrapsTextAndObjectInputInTheCentreEnvelope()
        {
            var input = new JObject { { "mdtrt_id", "M1" }, { "feedetail", new JArray(1, 2) } };
            var expected = new JObject { { "infno", "2201" }, { "insuplc_admdvs", "420105" }, { "mdtrtarea_admvs", "420102" }, { "recer_sys_code", "1" },
                { "dev_no", "00-11-22-33-44-55" }, { "dev_safe_info", "safe" }, { "cainfo", "ca-config" }, { "signtype", "SM3" }, { "infver", "V2.0" },
                { "opter_type", "1" }, { "opter", "U9" }, { "opter_name", "Operator" }, { "fixmedins_code", "H001" }, { "fixmedins_name", "Test Hospital" },
                { "sign_no", "SIGN1" }, { "input", input } };
            // The same expectations hold for both overloads, because the text input is parsed and
            // compares equal to the object.
            foreach (object arg in new object[] { input.ToString(), input })
            {
                JObject env = Center("2201", arg);
                // The message id is the hospital number followed by 18 digits, and the helper also
                // stores it in Global.curEvt.msgid.
                Assert.Matches(@"^H001\d{18}$", (string)env["msgid"]);
                Assert.Equal(Global.curEvt.msgid, (string)env["msgid"]);
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", (string)env["inf_time"]);
                // The id and time change with every call, so they are removed before the deep
                // comparison with the fixed expectation.
                env.Remove("msgid");
                env.Remove("inf_time");
                Assert.True(JToken.DeepEquals(expected, env), env.ToString());
            }
            // An empty text input stays an empty string instead of being parsed.
            Assert.Equal(JTokenType.String, Center("2201", "")["input"].Type);
            Assert.Equal("", (string)Center("2201", "")["input"]);
        }

        [Fact]
        public void SetCenterInpar_KeepsThe1608And1618InputAsRawText()
        {
            const string raw = "{\"setl_id\":\"S1\"}";
            // For these two codes the input is kept as a JSON string. Any other code, such as
            // 2207, parses it into an object, so its fields can be indexed.
            foreach (string infno in new[] { "1608", "1618" })
                Assert.Equal(raw, (string)Center(infno, raw)["input"]);
            Assert.Equal("S1", (string)Center("2207", raw)["input"]["setl_id"]);
        }

        [Fact]
        public void SetCenterInpar_ChoosesTheAreaCodesByHospital()
        {
            foreach (bool asObject in new[] { false, true })
            {
                // Hospital 18 forces 420104, hospital 20 forces 420111, and any other hospital
                // uses Global.inf.areaCode. The chosen code is also written into
                // Global.pat.mdtrtarea_admvs.
                foreach (var (hospital, area) in new[] { (18, "420104"), (20, "420111"), (7, "420102") })
                {
                    Global.inf.hospitalDr = hospital;
                    Global.inf.interfaceDr = 0;
                    JObject env = Center("2201", asObject ? (object)new JObject() : "{}");
                    Assert.Equal(area, (string)env["mdtrtarea_admvs"]);
                    Assert.Equal(area, Global.pat.mdtrtarea_admvs);
                    // Only the fact that hospital 18 replaces cainfo is checked, not what it is
                    // replaced with.
                    if (hospital == 18) Assert.NotEqual("ca-config", (string)env["cainfo"]);
                    else Assert.Equal("ca-config", (string)env["cainfo"]);
                }
                Global.inf.hospitalDr = 20;
                Global.inf.interfaceDr = 43;
                // Hospital 20 replaces cainfo only when interface 43 is set; with interface 0 it
                // kept the configured value above.
                Assert.NotEqual("ca-config", (string)Center("2201", asObject ? (object)new JObject() : "{}")["cainfo"]);
                // An empty insured place falls back to the hospital's area code.
                Global.inf.hospitalDr = 7;
                Global.pat.insuplc_admdvs = "";
                Assert.Equal("420102", (string)Center("2201", asObject ? (object)new JObject() : "{}")["insuplc_admdvs"]);
                // The fallback is written back into the patient, so later envelopes reuse it.
                Assert.Equal("420102", Global.pat.insuplc_admdvs);
            }
            // The text overload also defaults an empty area code to 420104.
            Global.inf.areaCode = "";
            Global.pat.insuplc_admdvs = "";
            JObject text = Center("2201", "{}");
            Assert.Equal("420104", (string)text["mdtrtarea_admvs"]);
            Assert.Equal("420104", (string)text["insuplc_admdvs"]);
            // The default is stored in Global.inf.areaCode, so every later call sees 420104
            // instead of an empty code.
            Assert.Equal("420104", Global.inf.areaCode);
        }

        [Fact]
        public void SetIrisInpar_BuildsThePlatformEnvelope()
        {
            var param = new JObject { { "admID", "A1" } };
            JObject one = Call<JObject>("setIrisInpar", "09010044", param);
            // With interface 0 the envelope holds only code, params and the session; a single
            // parameter object is wrapped in a one-element array.
            Assert.True(JToken.DeepEquals(new JObject { { "code", "09010044" }, { "params", new JArray(param) }, { "session", Global.curEvt.jaSession } }, one), one.ToString());

            // A nonzero interface adds interfaceDr and hospitalDr to the front of the envelope,
            // and an array of parameters is passed through as it is.
            Global.inf.interfaceDr = 13;
            JObject many = Call<JObject>("setIrisInpar", "09010062", new JArray(param, new JObject { { "admID", "A2" } }));
            Assert.True(JToken.DeepEquals(new JObject { { "interfaceDr", 13 }, { "hospitalDr", 7 }, { "code", "09010062" },
                { "params", new JArray(param, new JObject { { "admID", "A2" } }) }, { "session", Global.curEvt.jaSession } }, many), many.ToString());
        }

        [Fact]
        public void ParseCenterRtnValue_ReadsTheCodeAndMessageOfEachReplyShape()
        {
            // infcode is accepted as the string "0" or as a number, and err_msg supplies the
            // message.
            Assert.Equal((0, ""), Parse("parseCenterRtnValue", "{\"infcode\":\"0\",\"err_msg\":\"\",\"output\":{}}"));
            Assert.Equal((-1, "card invalid"), Parse("parseCenterRtnValue", "{\"infcode\":-1,\"err_msg\":\"card invalid\"}"));
            // The errcode/errmsg shape gives -1 even though errorCode is present, so it is checked
            // before the errorCode shape.
            Assert.Equal((-1, "gateway"), Parse("parseCenterRtnValue", "{\"errcode\":\"E1\",\"errmsg\":\"gateway\",\"errorCode\":\"5\"}"));
            // A reply with only errorCode and errorMessage maps to -2.
            Assert.Equal((-2, "platform"), Parse("parseCenterRtnValue", "{\"errorCode\":\"500\",\"errorMessage\":\"platform\"}"));
            // A reply with none of the known fields gives -1 and a fixed prefix followed by the
            // exception text.
            var (code, msg) = Parse("parseCenterRtnValue", "{\"output\":{}}");
            Assert.Equal(-1, code);
            Assert.StartsWith("解析中心返参发生异常：", msg);
        }

        [Fact]
        public void ParseIrisRtnValue_ReadsErrorCodeAndMessage()
        {
            // errorCode may be a number or a string; a missing errorCode gives -1 with the Iris
            // prefix.
            Assert.Equal((0, ""), Parse("parseIrisRtnValue", "{\"errorCode\":0,\"errorMessage\":\"\",\"result\":{}}"));
            Assert.Equal((-1, "no patient"), Parse("parseIrisRtnValue", "{\"errorCode\":\"-1\",\"errorMessage\":\"no patient\"}"));
            var (code, msg) = Parse("parseIrisRtnValue", "{\"errorMessage\":\"x\"}");
            Assert.Equal(-1, code);
            Assert.StartsWith("解析Iris返参发生异常：", msg);
        }

        [Fact]
        public void GetDestValue_FollowsPathsFromTheRoot()
        {
            // The paths use dots and [index]. An object value comes back as JSON text, while a
            // null value and a missing step both give "".
            JObject jo = JObject.Parse("{\"output\":{\"setlinfo\":{\"setl_id\":\"S9\",\"balc\":12.5},\"list\":[{\"n\":\"a\"},{\"n\":\"b\"}],\"none\":null}}");
            Assert.Equal("S9", Call<string>("getDestValue", jo, "output.setlinfo.setl_id"));
            Assert.Equal("b", Call<string>("getDestValue", jo, "output.list[1].n"));
            Assert.True(JToken.DeepEquals(jo["output"]["setlinfo"], JObject.Parse(Call<string>("getDestValue", jo, "output.setlinfo"))));
            Assert.Equal("", Call<string>("getDestValue", jo, "output.none"));
            Assert.Equal("", Call<string>("getDestValue", jo, "output.missing.setl_id"));
        }

        [Fact]
        public void TradeEnum_GivesTheCentreCodeOfItsTradeAttribute()
        {
            // PreAnalysisFeedback maps to centre code 3103.
            Assert.Equal("3103", TradeEnum.PreAnalysisFeedback.GetCode());
        }

        [Fact]
        public void Inventory_EncryptsAndSignsAndDecryptsBack()
        {
            var gen = new ECKeyPairGenerator();
            // A new key pair on the sm2p256v1 curve is made for each run, so nothing relies on
            // stored keys.
            gen.Init(new ECKeyGenerationParameters(new ECDomainParameters(GMNamedCurves.GetByName("sm2p256v1")), new SecureRandom()));
            var keys = gen.GenerateKeyPair();
            Global.inf.appId = "APP-1";
            Global.inf.Secret = "secret-0123456789";
            // The private key is the unsigned big-endian scalar in Base64, and the public key is
            // the uncompressed point in Base64.
            Global.inf.privateKey = Convert.ToBase64String(((ECPrivateKeyParameters)keys.Private).D.ToByteArrayUnsigned());
            Global.inf.publicKey = Convert.ToBase64String(((ECPublicKeyParameters)keys.Public).Q.GetEncoded(false));
            var data = new JObject { { "medins_list_codg", "X01" }, { "drug_trac_codg", new JArray("T1", "T2") }, { "name", "阿莫西林" } };
            // Taken before the call, so InRange bounds the envelope's millisecond timestamp from
            // both sides.
            long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            JObject env = JObject.Parse(Call<string>("setCenterInparInventory", data));

            // Sequence equality also checks the order of the fields.
            Assert.Equal(new[] { "appId", "version", "timestamp", "encType", "signType", "fixmedinsCode", "encData", "signData" }, env.Properties().Select(p => p.Name));
            Assert.Equal(("APP-1", "1.0.0", "SM4", "SM2", "H001"), ((string)env["appId"], (string)env["version"], (string)env["encType"], (string)env["signType"], (string)env["fixmedinsCode"]));
            Assert.InRange((long)env["timestamp"], before, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            // The plain code X01 must not appear in the encrypted data.
            Assert.DoesNotContain("X01", (string)env["encData"]);
            // The signature covers the header fields with the plain data, not the cipher text.
            var signed = (JObject)env.DeepClone();
            signed.Remove("encData");
            signed.Remove("signData");
            // The data is added last, matching the field order of the signed text, because the
            // signature is checked over the exact ToString output.
            signed.Add("data", data);
            Assert.True(SMUtil.verify(signed.ToString(), Global.inf.Secret, Global.inf.publicKey, (string)env["signData"]));

            // The platform's reply is signed over its decrypted content; one whose signature does not fit it is refused.
            var reply = new JObject { { "encData", env["encData"] }, { "signData", SMUtil.sign(data, Global.inf.Secret, Global.inf.privateKey) } };
            // The reply is wrapped under "data", and the decrypted plain JSON text is returned.
            string back = Call<string>("insDecryptInventory", new JObject { { "data", reply } });
            Assert.True(JToken.DeepEquals(data, JToken.Parse(back)), back);
            // The request's signature covers different content, so verification fails and an error
            // envelope with infcode -1 comes back instead of the data.
            reply["signData"] = env["signData"];
            var refused = JObject.Parse(Call<string>("insDecryptInventory", new JObject { { "data", reply } }));
            Assert.Equal((-1, "验签失败，请核查!"), ((int)refused["infcode"], (string)refused["err_msg"]));
        }

        [Fact]
        public void Compress_KeepsSpacesInStringsAfterAValueEndingInAnEscapedBackslash()
        {
            // The first value ends in an escaped backslash, so its closing quote really ends the
            // string. If that quote were read as escaped, the string state would flip and the
            // space inside the Chinese name would be stripped.
            Assert.Equal("{\"dir\":\"D:\\\\\",\"name\":\"张 三\"}", Call<string>("Compress", "{ \"dir\": \"D:\\\\\", \"name\": \"张 三\" }"));
        }

        [Fact]
        public void ChronicDiseaseRecord_TakesAFullInstitutionNameWithItsNumber()
        {
            var record = new DordaVik.Entity.Base.Settlement.Record.QueryChronicDiseaseRecord
            {
                ide_fixmedins_name = "武汉市某某区某某街道社区卫生服务中心附属第一门诊部（慢特病定点）",
                ide_fixmedins_no = "H42010200001"
            };
            // A 32-character institution name must pass validation of all properties; the results
            // list is not needed, so null is passed.
            Assert.True(Validator.TryValidateObject(record, new ValidationContext(record), null, true));
        }

        [Fact]
        public void IniFile_ReadsTheConfigurationAsTheCallersBuildItsPath()
        {
            // A unique temporary folder keeps parallel runs from sharing the file.
            string dir = Path.Combine(Path.GetTempPath(), "ini-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "INSUConfigure.ini"),
                "[HIS]\r\nip=http://127.0.0.1:18080\r\nurl=his\r\nauthorization=\r\n[INSU]\r\nip=http://10.0.0.2:8080\r\nurl=insu\r\n[PreAndInProcessAnalysis]\r\nisOpenAnalysis=1\r\n");
            // HisMainBusiness builds the path as folder + "\\INSUConfigure.ini".
            var ini = new Ini.IniFile(dir + "\\INSUConfigure.ini");

            Assert.Equal("http://127.0.0.1:18080", ini.IniReadValue("HIS", "ip"));
            Assert.Equal("his", ini.IniReadValue("HIS", "url"));
            Assert.Equal("insu", ini.IniReadValue("INSU", "url"));
            Assert.Equal("1", ini.IniReadValue("PreAndInProcessAnalysis", "isOpenAnalysis"));
            // A key present with no value reads as "".
            Assert.Equal("", ini.IniReadValue("HIS", "authorization"));
            // A missing key, a missing section and a missing file all read as "" as well.
            Assert.Equal("", ini.IniReadValue("INSU", "authorization"));
            Assert.Equal("", ini.IniReadValue("LOG", "path"));
            Assert.Equal("", new Ini.IniFile(dir + "\\missing.ini").IniReadValue("HIS", "ip"));
        }
    }
}
