/*
 * Wraps business JSON in the mobile-payment request envelope and opens replies, using SMUtil with
 * keys read from Global.inf at call time. encrypt signs and encrypts, decrypt opens encData, and
 * verify checks a reply against publicKey.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Common;
using DordaVik.Variables;
using SM2Crypto.Lib;

namespace DordaVik.Helper
{
    /// <summary>
    /// 移动支付报文加密、解密、签名与验签（SM4加密、SM2签名，交给SM2Crypto.Lib.SMUtil）。
    /// 密钥取自Global.inf：appId、AK（加密密钥）、SK（签名私钥）、publicKey（平台公钥）。
    /// </summary>
    public class EncryptHelper
    {
        /// <summary>
        /// 组装加密签名后的请求报文：appId/encType/signType/timestamp/version + encData + signData
        /// </summary>
        /// <param name="data">业务数据JSON</param>
        /// <param name="sign">签名结果</param>
        /// <returns>请求报文</returns>
        public string encrypt(string data, ref string sign)
        {
            JObject jo = new JObject
            {
                { "appId", Global.inf.appId },
                { "encType", "SM4" },
                { "signType", "SM2" },
                { "timestamp", TimeStamp.get13().ToString() },
                { "version", "2.0.1" }
            };
            // The signed object is a copy of the header plus plaintext data, so data is signed but
            // never sent in clear. The outgoing object gets encData instead. data must be valid
            // JSON, or JToken.Parse throws before anything is signed.
            JObject joSign = (JObject)jo.DeepClone();
            joSign.Add("data", JToken.Parse(data));
            sign = SMUtil.sign(joSign, Global.inf.AK, Global.inf.SK);
            // Encrypts the original text, not the parsed token, with appId and AK.
            jo.Add("encData", SMUtil.encrypt(data, Global.inf.appId, Global.inf.AK));
            jo.Add("signData", sign);
            return jo.ToString(Formatting.None);
        }

        /// <summary>
        /// 解密返回报文的encData
        /// </summary>
        public string decrypt(string encData)
        {
            return SMUtil.decrypt(encData, Global.inf.appId, Global.inf.AK);
        }

        /// <summary>
        /// 验签：返回报文（去掉encData、signData，data为明文）
        /// </summary>
        public bool verify(JObject jo, string signData)
        {
            // The caller removes encData and signData and puts the decrypted data back. The object
            // is serialized compactly and checked with AK and publicKey.
            return SMUtil.verify(jo.ToString(Formatting.None), Global.inf.AK, Global.inf.publicKey, signData);
        }
    }
}
