namespace DordaVik.Entity
{
    /// <summary>
    /// 普通慢性病申请取消
    /// </summary>
    public class CancelChronicDiseaseRecordInput
    {
        /// <summary>
        /// 待遇申报慢病明细流水号
        /// </summary>
        public string trt_dcla_detl_sn { get; set; }
        /// <summary>
        /// 个人编号
        /// </summary>
        public string psn_no { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }
}
