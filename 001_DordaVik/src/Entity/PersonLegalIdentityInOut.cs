using DordaVik.Entity.BaseLine.Response;

namespace DordaVik.Entity
{
    /// <summary>
    /// 1101.15030000 人员合法身份验证_获取密钥[联网医疗]
    /// </summary>
    internal class Resp1101 : RespBase1101
    {
        /// <summary>
        /// The reply carries its own code and message fields alongside the baseinfo, insuInfo and
        /// idetinfo fields inherited from RespBase1101.
        /// </summary>
        public string code { get; set; }

        public string message { get; set; }

        /// <summary>
        /// Null when the reply has no data object; check it before reading the card or certificate
        /// fields.
        /// </summary>
        public Data data { get; set; }
    }

    /// <summary>
    /// Data is a short, general name inside DordaVik.Entity, so another type named Data elsewhere in
    /// the namespace would clash with it.
    /// </summary>
    internal class Data
    {
        /// <summary>
        /// 证件编号
        /// （9位地区编号+6位顺序码）
        /// </summary>
        public string certNo { get; set; }

        /// <summary>
        /// 卡号
        /// </summary>
        public string cardNo { get; set; }

        ///<summary>
        ///人员姓名
        /// </summary>
        public string psnName { get; set; }

        /// <summary>
        /// 参保地编码
        /// </summary>
        public string insuplcAdmdvs { get; set; }

        /// <summary>
        /// 卡识别码
        /// </summary>
        public string cardSn { get; set; }

        ///<summary>
        ///人员证件类型
        /// </summary>
        public string psnCertType { get; set; }

        /// <summary>
        /// 就诊凭证编号
        /// （9 位地区编号+6，顺序号）
        /// </summary>
        public string mdtrtCertNo { get; set; }

        /// <summary>
        /// 就诊凭证类型
        /// 1-电子凭证
        /// 2-身份证
        /// </summary>
        public string mdtrtCertType { get; set; }
    }
}
