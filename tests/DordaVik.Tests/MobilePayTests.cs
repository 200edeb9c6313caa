using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Mobile pay (Settlement M6*) through the HIS client example. The code's mobile-pay keys are
    /// placeholders (MobilePay.cs constructor), so no order can be signed: M6, M6C and M6Confirm end
    /// at their first call to the mobile-pay address; the callback needs no key.
    /// </summary>
    public class MobilePayTests
    {
        static int Count(string sql) => Host.Sql(sql).Count;

        [Fact]
        public void M6_WithThePlaceholderKeys_StopsAtTheFirstOrderSayingWhyAndSavesNothing()
        {
            string saved = "SELECT ID FROM BS_MedInsuRegisterInfo WHERE Adm_Dr=1003 AND Type=4";
            int before = Count(saved);
            var adm = new JObject { { "medType", "11" }, { "mdtrtCertType", "01" }, { "ecToken", "EC-1003" }, { "payAuthNo", "AUTH-1003" },
                                    { "uldLatlnt", "114.30,30.59" }, { "payOrdId", "" }, { "mdtrt_id", "" }, { "psnSetlway", "01" }, { "feeType", "01" }, { "deposit", "0" } };

            var reply = Host.Call("Settlement", Host.Input("M6", new JObject { { "admID", "1003" }, { "recordID", "R1003" }, { "billID", "B1003" } },
                                                           new JObject { { "insuAdmObj", adm } }));

            Assert.Equal(-1, (int)reply["errorCode"]);
            Assert.StartsWith("Settlement 交易2提示：invokeCenterService(3):", (string)reply["errorMessage"]);
            Assert.Equal(before, Count(saved));
        }

        [Fact]
        public void M6CallBack_AnswersTrueOnlyForAnOrderStoredOnce()
        {
            string order = "MP-CB-" + Guid.NewGuid().ToString("N");
            Host.Post("insu", "09010051", new JObject { { "HospitalDr", 1 }, { "admID", 1001 }, { "setl_id", order }, { "pay_ord_id", order },
                                                        { "admType", "3" }, { "BillType", 1 }, { "ValidFlag", 1 }, { "medfee_sumamt", 35 } });

            var known = Host.Call("Settlement", Host.Input("M6CallBack", new JObject { { "admID", "1001" }, { "payOrdId", order } }));
            var unknown = Host.Call("Settlement", Host.Input("M6CallBack", new JObject { { "admID", "1001" }, { "payOrdId", order + "-X" } }));

            Assert.Equal((0, "true", "回调成功！查询正确！"), ((int)known["errorCode"], (string)known["data"]["success"], (string)known["result"]["message"]));
            Assert.Equal((-1, "false", "该订单数据不唯一！"), ((int)unknown["errorCode"], (string)unknown["data"]["success"], (string)unknown["result"]["message"]));
        }
    }
}
