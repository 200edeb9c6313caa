/*
 * Builds and opens the encrypted envelopes for the inventory service. Both methods first load a
 * credential set into the shared Global.inf according to interfaceDr. setCenterInparInventory then
 * encrypts the request data with Secret, signs header plus data with privateKey, and returns the
 * envelope. insDecryptInventory decrypts a reply's encData and verifies it against publicKey.
 * Because both write Global.inf, any later code reading appId, Secret, privateKey or publicKey
 * sees these values; for any other interfaceDr the fields keep what they held before.
 */
using System;
using SM2Crypto.Lib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    partial class JsonHelper
    {
        public static string setCenterInparInventory(JObject data)
        {
            // Only 13, 14 and 43 have a set here. Each branch overwrites four Global.inf fields
            // for the rest of the process.
            if (DordaVik.Variables.Global.inf.interfaceDr == 13)
            {
                DordaVik.Variables.Global.inf.appId = "YOUR_APP_ID";
                DordaVik.Variables.Global.inf.Secret = "YOUR_SECRET_13";
                DordaVik.Variables.Global.inf.privateKey = "YOUR_PRIVATE_KEY_13";
                DordaVik.Variables.Global.inf.publicKey = "YOUR_PUBLIC_KEY_13";
            }
            else if (DordaVik.Variables.Global.inf.interfaceDr == 14)
            {
                DordaVik.Variables.Global.inf.appId = "YOUR_APP_ID";
                DordaVik.Variables.Global.inf.Secret = "YOUR_SECRET_14";
                DordaVik.Variables.Global.inf.privateKey = "YOUR_PRIVATE_KEY_14";
                DordaVik.Variables.Global.inf.publicKey = "YOUR_PUBLIC_KEY_14";
            }
            else if (DordaVik.Variables.Global.inf.interfaceDr == 43)
            {
                DordaVik.Variables.Global.inf.appId = "YOUR_APP_ID_43";
                DordaVik.Variables.Global.inf.Secret = "YOUR_SECRET_43";
                DordaVik.Variables.Global.inf.privateKey = "QZq/Oe5asjMWEaMMuSuRGhjOfw1kdUwVxCgE14pkpWf=";
                DordaVik.Variables.Global.inf.publicKey = "BLJ3qeM5mP09nlqh+kv+8fZbbuBUZ81QAfefiGsLRUDhSNvIeNpSNxxbbIkokmFiGn5Cl+XhXUUz2eWB8GbyclQ=";
            }
            DordaVik.Variables.Global.writeLog("医保进销存密钥id：" + DordaVik.Variables.Global.inf.appId);
            DordaVik.Variables.Global.writeLog("医保进销存密钥key：******");
            DordaVik.Variables.Global.writeLog("医保进销存密钥签名：******");
            DordaVik.Variables.Global.writeLog("医保进销存公钥签名：" + DordaVik.Variables.Global.inf.publicKey);
            // Milliseconds since the Unix epoch as text (1.5 s after the epoch gives "1500"), kept
            // in Global.curEvt.msgid.
            string msgId = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds).ToString();
            DordaVik.Variables.Global.curEvt.msgid = msgId;
            DateTime originTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Read separately from msgId and placed in the header as a number, whereas msgId is
            // text.
            long timestamp = (long)(DateTime.UtcNow - originTime).TotalMilliseconds;
            JObject obj = new JObject
            {
                { "appId", DordaVik.Variables.Global.inf.appId },
                { "version", "1.0.0" },
                { "timestamp", timestamp },
                { "encType", "SM4" },
                { "signType", "SM2" },

                { "fixmedinsCode", DordaVik.Variables.Global.inf.hospitalNO }

            };
            // Encrypts the serialized data with appId and Secret; data itself is never put in the
            // envelope.
            String encdata = SMUtil.encrypt(JsonConvert.SerializeObject(data), DordaVik.Variables.Global.inf.appId, DordaVik.Variables.Global.inf.Secret);

            // The round trip through JSON text gives the signed object its own copy of the header,
            // so adding data below leaves obj untouched.
            JObject signdata = JObject.Parse(JsonConvert.SerializeObject(obj));
            signdata.Add("data", data);
            // The signature covers header plus plaintext data, signed with Secret and privateKey.
            string signstr = SMUtil.sign(signdata, DordaVik.Variables.Global.inf.Secret, DordaVik.Variables.Global.inf.privateKey);
            DordaVik.Variables.Global.writeLog("签名结果：\r\n" + signstr);
            // encData and signData are added only now, so neither is part of the signed text.
            obj.Add("encData", encdata);
            obj.Add("signData", signstr);
            // logdata is built only for the log and is not returned; its timestamp field holds
            // msgId.
            dynamic logdata = new JObject();
            logdata.appId = DordaVik.Variables.Global.inf.appId;
            logdata.version = "1.0.0";
            logdata.timestamp = msgId;
            logdata.encType = "SM4";
            logdata.signType = "SM2";
            logdata.signData = signdata.ToString();
            logdata.encData = data.ToString();
            DordaVik.Variables.Global.writeLog("加密前报文：\r\n" + logdata.ToString() + "\r\n" + "加密后报文：" + "\r\n" + JsonConvert.SerializeObject(obj));
            // Returned indented by the default ToString, while the log line above uses the compact
            // SerializeObject form.
            return obj.ToString();
        }

        /// <summary>
        /// Expects the reply shaped as {"data":{"encData":...,"signData":...}}. If either value is
        /// absent, the indexing throws instead of returning an error text.
        /// </summary>
        public static string insDecryptInventory(JObject data)
        {
            // Same credential selection as in setCenterInparInventory, so the reply is opened with
            // the set for the current interfaceDr.
            if (DordaVik.Variables.Global.inf.interfaceDr == 13)
            {
                DordaVik.Variables.Global.inf.appId = "YOUR_APP_ID";
                DordaVik.Variables.Global.inf.Secret = "YOUR_SECRET_13";
                DordaVik.Variables.Global.inf.privateKey = "YOUR_PRIVATE_KEY_13";
                DordaVik.Variables.Global.inf.publicKey = "YOUR_PUBLIC_KEY_13";
            }
            else if (DordaVik.Variables.Global.inf.interfaceDr == 14)
            {
                DordaVik.Variables.Global.inf.appId = "YOUR_APP_ID";
                DordaVik.Variables.Global.inf.Secret = "YOUR_SECRET_14";
                DordaVik.Variables.Global.inf.privateKey = "YOUR_PRIVATE_KEY_14";
                DordaVik.Variables.Global.inf.publicKey = "YOUR_PUBLIC_KEY_14";
            }
            else if (DordaVik.Variables.Global.inf.interfaceDr == 43)
            {
                DordaVik.Variables.Global.inf.appId = "YOUR_APP_ID_43";
                DordaVik.Variables.Global.inf.Secret = "YOUR_SECRET_43";
                DordaVik.Variables.Global.inf.privateKey = "QZq/Oe5asjMWEaMMuSuRGhjOfw1kdUwVxCgE14pkpWf=";
                DordaVik.Variables.Global.inf.publicKey = "BLJ3qeM5mP09nlqh+kv+8fZbbuBUZ81QAfefiGsLRUDhSNvIeNpSNxxbbIkokmFiGn5Cl+XhXUUz2eWB8GbyclQ=";
            }
            DordaVik.Variables.Global.writeLog("密钥id：" + DordaVik.Variables.Global.inf.appId);
            DordaVik.Variables.Global.writeLog("密钥key：******");
            DordaVik.Variables.Global.writeLog("定点医药机构私钥：******");
            DordaVik.Variables.Global.writeLog("医保电子处方中心公钥：" + DordaVik.Variables.Global.inf.publicKey);
            String returnStr = SMUtil.decrypt(data["data"]["encData"].ToString(), DordaVik.Variables.Global.inf.appId, DordaVik.Variables.Global.inf.Secret);
            DordaVik.Variables.Global.writeLog("解密：" + returnStr);
            // Verification runs over the decrypted text alone, not over a header-plus-data object
            // as on the sending side.
            bool verify = SMUtil.verify(returnStr, DordaVik.Variables.Global.inf.Secret, DordaVik.Variables.Global.inf.publicKey, data["data"]["signData"].ToString());
            DordaVik.Variables.Global.writeLog("验签：" + verify);
            if (!verify)
            {
                // On a failed check the caller gets infcode -1 and err_msg instead of the
                // plaintext, so it must parse the result to tell the two cases apart.
                return new JObject { { "infcode", -1 }, { "err_msg", "验签失败，请核查!" } }.ToString();
            }
            // The decrypted JSON text is returned unchanged.
            return returnStr.ToString();
        }
    }
}
