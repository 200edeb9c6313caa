/*
 * Builds the encrypted, signed request body for the electronic prescription center. It loads
 * credentials into the shared Global.inf by interfaceDr, encrypts the serialized business data
 * with SMUtil.encrypt, and signs the header plus the plain data with SMUtil.sign. It then returns
 * the header with encData and signData added. The timestamp is also stored in Global.curEvt.msgid.
 */
using DordaVik.Variables;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SM2Crypto.Lib;
using System;

namespace DordaVik.Helper
{
    partial class JsonHelper
    {

        /// <summary>
        /// 组装电子处方中心加密签名请求报文
        /// </summary>
        /// <param name="data">业务数据</param>
        public static string setCenterInparPresCirNew(JObject data)
        {
            // Only values 13 and 14 set credentials; any other value keeps whatever Global.inf
            // already holds, while the URL below is set in every case.
            if (Global.inf.interfaceDr == 13)
            {
                Global.inf.appId = "YOUR_APP_ID";
                Global.inf.Secret = "YOUR_APP_SECRET";
                Global.inf.privateKey = "QZq/Oe5asjMWEaMMuSuRGhjOfw1kdUwVxCgE14pkpWf=";
                Global.inf.publicKey = "BIFd2+2CgjuPAj5FMj5L/L3azTWu86suPtlIJkCo8zjQ44R7SQUUkTgZGdVelRQCM5pW+x9tZGzDPaUNbfD499w=";
            }
            else if
                (Global.inf.interfaceDr == 14)
            {
                Global.inf.appId = "YOUR_APP_ID_2";
                Global.inf.Secret = "YOUR_APP_SECRET_2";
                Global.inf.privateKey = "YOUR_PRIVATE_KEY_2";
                Global.inf.publicKey = "BIFd2+2CgjuPAj5FMj5L/L3azTWu86suPtlIJkCo8zjQ44R7SQUUkTgZGdVelRQCM5pW+x9tZGzDPaUNbfD499w=";
            }
            Global.inf.presCenterURL = "http://10.126.34.36:8080/epc/api";

            Global.writeLog("密钥id：" + Global.inf.appId);
            Global.writeLog("密钥key：******");
            Global.writeLog("定点医药机构私钥：******");
            Global.writeLog("医保电子处方中心公钥：" + Global.inf.publicKey);
            // msgid 当前时间转换为时间戳
            string msgid = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds).ToString();
            Global.curEvt.msgid = msgid;

            JObject root = new JObject();
            root.Add("appId", Global.inf.appId);
            root.Add("encType", "SM4");
            root.Add("signType", "SM2");
            root.Add("timestamp", msgid);
           
        
            String encData=SM2Crypto.Lib.SMUtil.encrypt(JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.None), Global.inf.appId, Global.inf.Secret);
            // Reparsing the serialized root yields a separate copy, so adding the plain data for
            // signing leaves root holding only the encrypted form.
            JObject jsonObject = JObject.Parse(JsonConvert.SerializeObject(root, Newtonsoft.Json.Formatting.None));
            
            jsonObject.Add("data", data);
            // The signature covers appId, encType, signType, timestamp and the unencrypted data,
            // not encData.
            String signData = SM2Crypto.Lib.SMUtil.sign(jsonObject, Global.inf.Secret, Global.inf.privateKey);
            Global.writeLog("签名结果：\r\n" + signData);
            // Added after signing, so neither field is part of the signed content.
            root.Add("encData", encData);
            root.Add("signData", signData);

            // The log copy puts the plaintext data under encData and the signed JSON under
            // signData, showing the message before encryption.
            dynamic logObject = new JObject();
            logObject.appId = Global.inf.appId;

            logObject.timestamp = msgid;
            logObject.encType = "SM4";
            logObject.signType = "SM2";
            logObject.signData = jsonObject.ToString();
            logObject.encData = data.ToString();
            Global.writeLog("加密前报文：\r\n" + logObject.ToString() + "\r\n"
               + "加密后报文：" + "\r\n" + JsonConvert.SerializeObject(root, Newtonsoft.Json.Formatting.None));
            // Returns indented JSON, while the log shows the compact form.
            return root.ToString();




        }


    }
}
