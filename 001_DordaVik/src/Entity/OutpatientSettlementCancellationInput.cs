namespace DordaVik.Entity
{
    /// <summary>
    /// Request body for cancelling an outpatient settlement; mdtrt_id should be the transaction
    /// serial returned by outpatient registration.
    /// </summary>
    public class OutpatientSettlementCancellationInput
    {
        /// <summary>
        /// 结算ID:01
        /// </summary>
        public string setl_id { get; set; }

        /// <summary>
        /// 就诊流水号:00 为就诊登记获得的交易流水号
        /// </summary>
        public string mdtrt_id { get; set; }
        /// <summary>
        /// 人员编号:01
        /// </summary>
        public string psn_no { get; set; }
    }
}
