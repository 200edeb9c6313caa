using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DordaVik.Tests
{
    /// <summary>
    /// Calls the plug-in as the HIS client example does (HisClient.Program.Call), against the
    /// stand-in server that tests/run.sh starts, and reads back what the services stored.
    /// </summary>
    static class Host
    {
        public const string Server = "http://127.0.0.1:18080";

        /// <summary>The HIS client's input envelope: session, params[0], interfaceinfo, businessType.</summary>
        public static JObject Input(string businessType, JObject param = null, JObject extra = null)
        {
            var input = new JObject {
                { "session", new JArray { new JObject { { "hospID", "1" }, { "userCode", "demo" }, { "userName", "演示用户" }, { "locID", "1" }, { "locDesc", "门诊收费处" } } } },
                { "params", new JArray { param ?? new JObject() } },
                { "interfaceinfo", new JObject {
                    { "HospitalDr", "1" }, { "HospitalName", "演示医院" }, { "ID", "1" }, { "InterfaceID", "1" },
                    { "CenterURL", Server + "/center" }, { "CenterURL2", Server + "/center" },
                    { "AreaCode", "420100" }, { "DLLName", "DordaVik.dll" }, { "HospitalNO", "H42010000001" } } },
                { "businessType", businessType } };
            if (extra != null) input.Merge(extra);
            return input;
        }

        public static JObject Call(string entryPoint, JObject input) =>
            JObject.Parse(HisClient.Program.Call(entryPoint, input.ToString()));

        /// <summary>Posts {code, params:[param]} to the stand-in's /his or /insu and returns the reply.</summary>
        public static JObject Post(string service, string code, JObject param)
        {
            using (var web = new WebClient { Encoding = Encoding.UTF8 })
            {
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                var body = new JObject { { "code", code }, { "params", new JArray { param } }, { "session", new JArray() } };
                return JObject.Parse(web.UploadString(Server + "/" + service, body.ToString()));
            }
        }

        /// <summary>Rows the insurance platform holds, by SQL (its settlement query, 09010059).</summary>
        public static JArray Sql(string sql) => (JArray)Post("insu", "09010059", new JObject { { "sqlStr", sql } })["result"]["data"];
    }
}
