/*
 * Groups three settable strings, mdtrt_id, chrg_bchno and psn_no, with no validation or behaviour.
 */
namespace DordaVik.Entity
{
    public class OutpatientFeeDetailCancellationInput
    {
        public string mdtrt_id { get; set; }  // 就诊ID
        public string chrg_bchno { get; set; }  // 收费批次号
        public string psn_no { get; set; }  // 人员编号
    }
}
