/*
 * Calls Init twice with the same input, under a user code no other test uses. The first call signs
 * in and returns a sign number, and the second succeeds with the plain success message. Exactly
 * one sign record holds that number, showing the second call reused it.
 */
using Xunit;

namespace DordaVik.Tests
{
    public class InitTests
    {
        [Fact]
        public void Init_SignsInOnceAndThenFindsTheSignRecord()
        {
            // an operator of its own, so no other test has signed it in today
            var input = Host.Input("Init");
            input["session"][0]["userCode"] = "init";
            var first = Host.Call("Init", input);
            var second = Host.Call("Init", input);

            Assert.Equal(0, (int)first["errorCode"]);
            string signNo = (string)first["result"]["output"]["signinoutb"]["sign_no"];
            Assert.False(string.IsNullOrEmpty(signNo));
            Assert.Equal(0, (int)second["errorCode"]);
            Assert.Equal("初始化成功！", (string)second["errorMessage"]);
            var records = Host.Sql("SELECT SignNO FROM BS_MedInsuSignRecord WHERE UserID = 'init'");
            Assert.Equal(signNo, (string)Assert.Single(records)["SignNO"]);
        }
    }
}
