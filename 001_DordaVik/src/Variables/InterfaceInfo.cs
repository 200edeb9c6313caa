/*
 * Holds the insurance interface settings as public fields of one class instance, Global.inf, which
 * the helpers read and some overwrite.
 */
namespace DordaVik.Variables
{
    /// <summary>
    /// 医保接口信息（医院、接口、中心地址、签名与加密参数）
    /// </summary>
    public class InterfaceInfo
    {
        public int hospitalDr;
        public int hisHospitalDr;
        /// <summary>
        /// The inventory helpers choose a credential set by this value (13, 14 or 43).
        /// </summary>
        public int interfaceDr;
        public int interfaceDr_TY;
        public string hospitalName;
        public string interfaceID;
        public string centerURL;
        public string ecURL;
        public string areaCode;
        public string dllName;
        public string hospitalNO;
        public string version;
        public string signatureType;
        public string recivedSystem;
        /// <summary>
        /// AK and SK are the encryption key and signing key that EncryptHelper uses.
        /// </summary>
        public string AK;
        public string SK;
        public string dev_safe_info;
        public string dev_no;
        public string cardURL;
        public string cainfo;
        public string BusinessID;
        public string CreditID;
        /// <summary>
        /// Secret and privateKey fill those roles in the inventory helpers, while publicKey is used
        /// for verification by both.
        /// </summary>
        public string Secret;
        public string appId;
        public string fileName;
        public string mobilePayURL;
        public string presCenterURL;
        public string privateKey;
        public string publicKey;
    }
}
