/*
 * Exercises mobile pay through Settlement calls on interface 13. One test walks an order through
 * payment, confirmation, callback and refund, checking the platform, HIS and centre tables after
 * each step. The other calls Init, then replaces Global.inf's credentials with a freshly generated
 * SM2 key the platform has never seen. It then calls the plug-in's internal mobile-pay channel by
 * reflection and expects the signature check to refuse it.
 */
using System;
using System.Linq;
using DordaVik.Variables;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Xunit;

namespace DordaVik.Tests
{
    /// <summary>
    /// Mobile pay (Settlement M6*) through the HIS client example on interface 13, whose test
    /// credential set (MobilePay.cs) holds the stand-in platform's test keys.
    /// </summary>
    public class MobilePayTests
    {
        /// <summary>
        /// Interface 13 is chosen through interfaceinfo; when a visit object is given, it is placed
        /// as insuAdmObj.
        /// </summary>
        static JObject MobilePay(string businessType, JObject param, JObject adm = null)
        {
            var input = Host.Input(businessType, param, new JObject { { "interfaceinfo", new JObject { { "ID", "13" } } } });
            if (adm != null) input["insuAdmObj"] = adm;
            return Host.Call("Settlement", input);
        }

        [Fact]
        public void M6_PaysThenConfirmsAnswersTheCallbackAndM6CRefundsAndCancelsTheHisSettlement()
        {
            var visit = new JObject { { "admID", "1003" }, { "recordID", "R1003" }, { "billID", "B1003" } };
            // payOrdId and mdtrt_id start empty, and the reply supplies both.
            var paid = MobilePay("M6", visit, new JObject { { "medType", "11" }, { "mdtrtCertType", "01" }, { "ecToken", "EC-1003" }, { "payAuthNo", "AUTH-1003" },
                                                            { "uldLatlnt", "114.30,30.59" }, { "payOrdId", "" }, { "mdtrt_id", "" }, { "psnSetlway", "01" }, { "feeType", "01" }, { "deposit", "0" } });
            // The whole reply is used as the failure text, so a refusal shows its reason.
            Assert.True((int)paid["errorCode"] == 0, paid.ToString());
            string order = (string)paid["result"]["payOrdId"], mdtrtId = (string)paid["result"]["mdtrtId"];
            // These two queries are reused after every step: the platform's BillType 1 row for
            // this order, and the HIS settlement keyed by the order ID.
            string settlement = $"SELECT ConfirmFlag, ValidFlag FROM BS_MedInsuSettlement WHERE PayOrdID='{order}' AND BillType=1";
            string his = $"SELECT valid FROM his_settlement WHERE setl_id='{order}' AND admID='1003'";
            // The visit was registered on the platform under the returned mdtrt_id.
            Assert.Single(Host.Sql($"SELECT ID FROM BS_MedInsuRegisterInfo WHERE InsuRegID='{mdtrtId}' AND Adm_Dr=1003"));
            // the fee rows saved after 6201 carry the person number 6201 returned
            string psnNo = (string)Host.Sql($"SELECT psn_no FROM mp_order WHERE payOrdId='{order}'")[0]["psn_no"];
            Assert.Equal(new[] { psnNo }, Host.Sql($"SELECT DISTINCT psn_no FROM BS_MedInsuFeeDetail WHERE Adm_Dr=1003 AND MdtrtID='{mdtrtId}'").Select(r => (string)r["psn_no"]));
            // After payment the settlement is valid but not yet confirmed (ConfirmFlag 0), and the
            // HIS settlement is valid.
            Assert.Equal((0, 1, 1), ((int)Host.Sql(settlement)[0]["ConfirmFlag"], (int)Host.Sql(settlement)[0]["ValidFlag"], (int)Host.Sql(his)[0]["valid"]));

            var confirmed = MobilePay("M6Confirm", visit, new JObject { { "payOrdId", order } });
            // M6Confirm sets ConfirmFlag to 1.
            Assert.Equal((0, 1), ((int)confirmed["errorCode"], (int)Host.Sql(settlement)[0]["ConfirmFlag"]));

            var known = MobilePay("M6CallBack", new JObject { { "admID", "1003" }, { "payOrdId", order } });
            // An order ID with a suffix matches no order. The callback then answers success false
            // with errorCode -1, while the known order answers true.
            var unknown = MobilePay("M6CallBack", new JObject { { "admID", "1003" }, { "payOrdId", order + "-X" } });
            Assert.Equal((0, "true", "回调成功！查询正确！"), ((int)known["errorCode"], (string)known["data"]["success"], (string)known["result"]["message"]));
            Assert.Equal((-1, "false", "该订单数据不唯一！"), ((int)unknown["errorCode"], (string)unknown["data"]["success"], (string)unknown["result"]["message"]));

            // M6C refunds the order. Afterwards the platform's settlement row and the HIS
            // settlement are both marked invalid.
            var refunded = MobilePay("M6C", visit, new JObject { { "payOrdId", order }, { "mdtrt_id", mdtrtId }, { "onlineYBFalg", "Y" } });
            Assert.True((int)refunded["errorCode"] == 0, refunded.ToString());
            Assert.Equal(0, (int)Host.Sql(settlement)[0]["ValidFlag"]);
            // the cancellation record keeps the refund's new settlement id from 6203
            string refundId = (string)Host.Sql($"SELECT setl_id FROM center_setl WHERE init_setl_id=(SELECT setl_id FROM mp_order WHERE payOrdId='{order}')").Single()["setl_id"];
            Assert.Equal(refundId, (string)Host.Sql($"SELECT CancelSettlementID FROM BS_MedInsuSettlement WHERE PayOrdID='{order}' AND BillType=-1").Single()["CancelSettlementID"]);
            Assert.Equal(0, (int)Host.Sql(his)[0]["valid"]);
        }

        [Fact]
        public void AnOrderSignedWithAKeyThePlatformDoesNotKnow_IsRefused()
        {
            // A fresh key pair on sm2p256v1 is generated; only its private scalar D is used, so
            // the platform holds no matching public key.
            var gen = new ECKeyPairGenerator();
            gen.Init(new ECKeyGenerationParameters(new ECDomainParameters(GMNamedCurves.GetByName("sm2p256v1")), new SecureRandom()));
            Host.Call("Init", Host.Input("M6"));
            Global.inf.appId = "YOUR_TEST_APP_ID";
            Global.inf.AK = "YOUR_TEST_ACCESS_KEY";
            // The secret key is set as Base64 of D's unsigned bytes.
            Global.inf.SK = Convert.ToBase64String(((ECPrivateKeyParameters)gen.GenerateKeyPair().Private).D.ToByteArrayUnsigned());

            // The mobile-pay channel (InvokeHelper, internal to the plug-in) signs with Global.inf's keys.
            object invoker = Activator.CreateInstance(typeof(Global).Assembly.GetType("DordaVik.Helper.InvokeHelper"));
            // invokeMPService is looked up by its (string, JObject) signature and called with 6301
            // and an order ID that need not exist, since only the signature check is being tested.
            var reply = (JObject)invoker.GetType().GetMethod("invokeMPService", new[] { typeof(string), typeof(JObject) })
                .Invoke(invoker, new object[] { "6301", new JObject { { "data", new JObject { { "payOrdId", "MP-ANY" } } } } });

            // Casting a JSON boolean to string gives "False", hence the capital.
            Assert.Equal("False", (string)reply["success"]);
            Assert.StartsWith("验签失败", (string)reply["message"]);
        }
    }
}
