// Stand-in for SM2Crypto.Lib.SMUtil (the national medical-insurance SM2/SM3/SM4 helper library).
// Own code written from its callers (DordaVik JsonHelper.PrescriptionCenterInput.cs, JsonHelper.InventoryEncryption.cs); the cipher work is handed on to BouncyCastle.
//   encrypt/decrypt: SM4-ECB, PKCS7 padding, text as upper-case hex; the key is the first 16 bytes of
//                    SM4-ECB(appId) under the secret (secret's UTF-8 bytes cut or zero-padded to 16).
//   sign/verify:     SM2 with SM3 (default user id), DER signature in Base64, over the JSON with its keys sorted
//                    (compact) followed by "&key=" + secret. Private key: Base64 of d (32 bytes);
//                    public key: Base64 of the uncompressed point 04|X|Y.
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Utilities.Encoders;

namespace SM2Crypto.Lib
{
    /// <summary>
    /// 国密SM2/SM3/SM4工具
    /// </summary>
    public static class SMUtil
    {
        private static readonly ECDomainParameters Curve = new ECDomainParameters(GMNamedCurves.GetByName("sm2p256v1"));

        /// <summary>
        /// SM4加密，返回十六进制密文
        /// </summary>
        public static string encrypt(string data, string appId, string secret)
        {
            return Hex.ToHexString(Sm4(true, Key(appId, secret), Encoding.UTF8.GetBytes(data))).ToUpper();
        }

        /// <summary>
        /// SM4解密十六进制密文
        /// </summary>
        public static string decrypt(string encData, string appId, string secret)
        {
            return Encoding.UTF8.GetString(Sm4(false, Key(appId, secret), Hex.Decode(encData)));
        }

        /// <summary>
        /// SM2签名(SM3摘要)，返回Base64
        /// </summary>
        public static string sign(JObject data, string secret, string privateKey)
        {
            SM2Signer signer = new SM2Signer();
            signer.Init(true, new ECPrivateKeyParameters(new BigInteger(1, Convert.FromBase64String(privateKey)), Curve));
            byte[] text = SignText(data, secret);
            signer.BlockUpdate(text, 0, text.Length);
            return Convert.ToBase64String(signer.GenerateSignature());
        }

        /// <summary>
        /// SM2验签
        /// </summary>
        public static bool verify(string data, string secret, string publicKey, string signData)
        {
            SM2Signer signer = new SM2Signer();
            signer.Init(false, new ECPublicKeyParameters(Curve.Curve.DecodePoint(Convert.FromBase64String(publicKey)), Curve));
            byte[] text = SignText(JToken.Parse(data), secret);
            signer.BlockUpdate(text, 0, text.Length);
            return signer.VerifySignature(Convert.FromBase64String(signData));
        }

        private static byte[] Key(string appId, string secret)
        {
            byte[] secretKey = new byte[16];
            byte[] s = Encoding.UTF8.GetBytes(secret);
            Array.Copy(s, secretKey, Math.Min(16, s.Length));
            return Sm4(true, secretKey, Encoding.UTF8.GetBytes(appId)).Take(16).ToArray();
        }

        private static byte[] Sm4(bool forEncryption, byte[] key, byte[] input)
        {
            PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new SM4Engine(), new Pkcs7Padding());
            cipher.Init(forEncryption, new KeyParameter(key));
            return cipher.DoFinal(input);
        }

        private static byte[] SignText(JToken data, string secret)
        {
            return Encoding.UTF8.GetBytes(Sorted(data).ToString(Formatting.None) + "&key=" + secret);
        }

        private static JToken Sorted(JToken token)
        {
            if (token is JObject jo)
                return new JObject(jo.Properties().OrderBy(p => p.Name, StringComparer.Ordinal).Select(p => new JProperty(p.Name, Sorted(p.Value))));
            if (token is JArray ja)
                return new JArray(ja.Select(Sorted));
            return token;
        }
    }
}
