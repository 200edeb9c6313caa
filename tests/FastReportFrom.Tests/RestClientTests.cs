/*
 * Calls HttpServices.RestClient against the HIS service on port 18080. The first test POSTs a
 * template request with path his and a token, then GETs a listing. The second copies
 * INSUConfigure.ini beside the test runner's startup path so the client can take its addresses
 * from there. The copied ini is removed in finally so it cannot affect later tests.
 */
using System.IO;
using System.Net;
using System.Windows.Forms;
using HttpServices;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FastReportFrom.Tests
{
    /// <summary>HttpServices.RestClient against the stand-in server (tests/run.sh starts it).</summary>
    public class RestClientTests
    {
        const string Server = "http://127.0.0.1:18080";
        /// <summary>
        /// Request body shared by both tests: a code plus one params row naming template T_REST.
        /// </summary>
        static readonly string Template = new JObject { { "code", "01040306" }, { "params", new JArray { new JObject { { "fastReportCode", "T_REST" } } } } }.ToString();

        [Fact]
        public void PostAndGet_ReachTheHisService()
        {
            var client = new RestClient();

            JObject posted = JObject.Parse(client.Post(Template, Server, "his", "t"));
            string listed = client.Get(Server, "his");

            Assert.Equal("0", (string)posted["errorCode"]);
            Assert.False(string.IsNullOrEmpty((string)posted["result"]["templateID"]));
            Assert.Contains("01040306", listed);
            // After the calls, the SSL 3 bit must be clear in the process-wide security protocol
            // mask.
            Assert.Equal((SecurityProtocolType)0, ServicePointManager.SecurityProtocol & SecurityProtocolType.Ssl3);
        }

        [Fact]
        public void HisAndInsuPt_TakeTheAddressFromTheIniBesideTheProgram()
        {
            // The program's settings sit beside the running program (here the test runner).
            string ini = Path.Combine(Application.StartupPath, "INSUConfigure.ini");
            // The ini ships beside the test assembly and overwrites any ini already in the startup
            // folder.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(RestClientTests).Assembly.Location), "INSUConfigure.ini"), ini, true);
            try
            {
                var client = new RestClient();
                // With only the body given, the address comes from the ini.
                JObject his = JObject.Parse(client.HISHTTPServices(Template));
                // url "his" is dropped when the ip already holds it
                JObject sameUrl = JObject.Parse(client.HISHTTPServices(Template, Server + "/his", "his", "t"));
                string sql = new JObject { { "code", "09010059" }, { "params", new JArray { new JObject { { "sqlStr", "SELECT 7 AS n" } } } } }.ToString();
                // InsuPTHTTPServices takes a method name and a body, and the SQL's single row
                // comes back under result.data.
                JObject insu = JObject.Parse(client.InsuPTHTTPServices("query", sql));

                Assert.Equal("0", (string)his["errorCode"]);
                // Both routes must reach the same service and return the same templateID.
                Assert.Equal((string)his["result"]["templateID"], (string)sameUrl["result"]["templateID"]);
                Assert.Equal(7, (int)insu["result"]["data"][0]["n"]);
            }
            finally
            {
                File.Delete(ini);
            }
        }
    }
}
