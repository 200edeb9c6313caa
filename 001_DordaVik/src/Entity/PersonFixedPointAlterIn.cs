using System.ComponentModel.DataAnnotations.Schema;

namespace DordaVik.Entity
{
    /// <summary>
    /// 1106人员定点变更入参
    /// </summary>
    public class PersonFixedPointAlterInput
    {
        /// <summary>
        /// 人员编号
        /// </summary>
        [Column("PersonnelNO")]
        public string psn_no { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        [Column("BusinStartDate")]
        public string begndate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        [Column("BusinEndDate")]
        public string enddate { get; set; }

        /// <summary>
        /// 定点事件类型
        /// </summary>
        public string fix_evt_type { get; set; }

        /// <summary>
        /// 定点主要备选标志
        /// </summary>
        public string fix_main_scd_flag { get; set; }

        /// <summary>
        /// 定点地类型
        /// </summary>
        public string fix_local_type { get; set; }

        /// <summary>
        /// 定点医药机构编号
        /// </summary>
        [Column("BusinHospCode")]
        public string fixmedins_code { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [Column("Memo")]
        public string memo { get; set; }
    }

    /// <summary>
    /// 1108定点操作记录冲销入参
    /// </summary>
    public class PersonFixedPointRecordCancellationInput
    {
        /// <summary>
        /// 待遇申报明细流水号
        /// </summary>
        public string trt_dcla_detl_sn { get; set; }

        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }
    }

    /// <summary>
    /// 1109医保交易冲正
    /// </summary>
    public class ReverseTransactionInput
    {
        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }

        /// <summary>
        /// 原交易消息ID
        /// </summary>
        public string omsgid { get; set; }

        /// <summary>
        /// 原交易信息报文编号
        /// </summary>
        public string oinfno { get; set; }
    }
}
