/*
 * Groups three settable strings, feedetl_sn, mdtrt_id and psn_no, with no behaviour.
 */
namespace DordaVik.Entity
{
    public class InpatientExpenseDetailCancellationInput
    {
        public string feedetl_sn { get; set; }  // 费用明细流水号
        public string mdtrt_id { get; set; }  // 就诊ID
        public string psn_no { get; set; }  // 人员编号
    }
}
