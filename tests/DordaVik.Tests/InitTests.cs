using Xunit;

namespace DordaVik.Tests
{
    public class InitTests
    {
        [Fact]
        public void Init_SignsInOnceAndThenFindsTheSignRecord()
        {
            var first = Host.Call("Init", Host.Input("Init"));
            var second = Host.Call("Init", Host.Input("Init"));

            Assert.Equal(0, (int)first["errorCode"]);
            string signNo = (string)first["result"]["output"]["signinoutb"]["sign_no"];
            Assert.False(string.IsNullOrEmpty(signNo));
            Assert.Equal(0, (int)second["errorCode"]);
            Assert.Equal("初始化成功！", (string)second["errorMessage"]);
            Assert.Equal(signNo, (string)Host.Sql("SELECT SignNO FROM BS_MedInsuSignRecord")[0]["SignNO"]);
            Assert.Single(Host.Sql("SELECT SignNO FROM BS_MedInsuSignRecord"));
        }
    }
}
