/*
 * Groups three settable strings, mdtrt_id, setl_id and psn_no, with no validation or behaviour.
 */
namespace DordaVik.Entity
{
    public class InpatientSettlementCancellationInput
    {
        public string mdtrt_id { get; set; }  // 就诊ID
        public string setl_id { get; set; }  // 结算ID
        public string psn_no { get; set; }  // 人员编号
    }
}
