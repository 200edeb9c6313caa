namespace DordaVik.Entity
{
    /// <summary>
    /// Reply to outpatient registration; mdtrt_id identifies this visit and is what later
    /// settlement and cancellation requests pass back.
    /// </summary>
    public class OutpatientRegistrationOutput
    {
        /// <summary>
        /// 就诊ID	 mdtrt_id	 C20 非空 唯一号，就诊事件的唯一标识(流水号)
        /// </summary>
        public string mdtrt_id { get; set; }
        /// <summary>
        /// 人员编号	 psn_no	 C20 非空
        /// </summary>
        public string psn_no { get; set; }
        /// <summary>
        /// 住院/门诊号	 ipt_otp_no	 C20 非空
        /// </summary>
        public string ipt_otp_no { get; set; }
    }
}
