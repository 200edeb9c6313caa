namespace DordaVik.Entity
{
    /// <summary>
    /// 门诊结算取消入参
    /// </summary>
    public class PharmacySettlementCancelInput
    {
        /// <summary>
        /// 结算ID
        /// </summary>
        public string setl_id { get; set; }
        /// <summary>
        /// 就诊流水号
        /// </summary>
        public string mdtrt_id { get; set; }
        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }
    }
}
