namespace DordaVik.Entity
{
    /// <summary>
    /// 门诊就诊取消入参
    /// </summary>
    public class OutpatientRegistrationCancellationInput
    {

        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }
        /// <summary>
        /// 就诊ID
        /// </summary>
        public string mdtrt_id { get; set; }
        /// <summary>
        /// 门诊/住院号
        /// </summary>
        public string ipt_otp_no { get; set; }
    }
}
