using Xunit;

namespace DordaVik.Tests
{
    public class InitTests
    {
        [Fact]
        public void Init_SignsInOnceAndThenFindsTheSignRecord()
        {
            // An interface of its own, which no other test signs in on.
            var input = Host.Input("Init", null, new Newtonsoft.Json.Linq.JObject { { "interfaceinfo", new Newtonsoft.Json.Linq.JObject { { "ID", "9" } } } });
            var first = Host.Call("Init", input);
            var second = Host.Call("Init", input);

            Assert.Equal(0, (int)first["errorCode"]);
            string signNo = (string)first["result"]["output"]["signinoutb"]["sign_no"];
            Assert.False(string.IsNullOrEmpty(signNo));
            Assert.Equal(0, (int)second["errorCode"]);
            Assert.Equal("初始化成功！", (string)second["errorMessage"]);
            Assert.Equal(signNo, (string)Host.Sql("SELECT SignNO FROM BS_MedInsuSignRecord WHERE Interface_Dr=9")[0]["SignNO"]);
            Assert.Single(Host.Sql("SELECT SignNO FROM BS_MedInsuSignRecord WHERE Interface_Dr=9"));
        }
    }
}
