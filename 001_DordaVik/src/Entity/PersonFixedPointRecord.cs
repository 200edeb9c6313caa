using System.ComponentModel.DataAnnotations.Schema;

namespace DordaVik.Entity
{
    /// <summary>
    /// 人员定点记录
    /// </summary>
    public class PersonFixedPointRecord : EntityBase
    {
        /// <summary>
        /// 个人编号
        /// </summary>
        [Column("PersonnelNO")]
        public string psn_no { get; set; }
        /// <summary>
        /// 险种类型
        /// </summary>
        [Column("Insutype")]
        public string insutype { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        [Column("Telephone")]
        public string tel { get; set; }
        /// <summary>
        /// 地址
        /// </summary>
        [Column("Address")]
        public string addr { get; set; }
        /// <summary>
        /// 参保所属医保区划
        /// </summary>
        [Column("InsuranceAreaCode")]
        public string insu_optins { get; set; }
        /// <summary>
        /// 诊断代码
        /// </summary>
        [Column("Diagcode")]
        public string diag_code { get; set; }
        /// <summary>
        /// 诊断名称
        /// </summary>
        [Column("DiagDesc")]
        public string diag_name { get; set; }
        /// <summary>
        /// 病情描述
        /// </summary>
        [Column("DiseDesc")]
        public string dise_cond_dscr { get; set; }
        /// <summary>
        /// 转往医疗机构编号
        /// </summary>
        [Column("BusinHospCode")]
        public string reflin_medins_no { get; set; }
        /// <summary>
        /// 转往医疗机构名称
        /// </summary>
        [Column("BusinHospDesc")]
        public string reflin_medins_name { get; set; }
        /// <summary>
        /// 转诊医院所属医保统筹地区code
        /// </summary>
        [Column("AreaCode")]
        public string mdtrtarea_admdvs { get; set; }
        /// <summary>
        /// 互认标识
        /// </summary>
        [Column("HospAgreeFlag")]
        public string hosp_agre_refl_flag { get; set; }
        /// <summary>
        /// 转诊类型
        /// </summary>
        [Column("ReflType")]
        public string refl_type { get; set; }
        /// <summary>
        /// 经办日期 Yyyy-MM-dd hh:mm:ss
        /// </summary>
        [Column("BusinDate")]
        public string refl_date { get; set; }
        /// <summary>
        /// 转诊原因
        /// </summary>
        [Column("ReflReason")]
        public string refl_rea { get; set; }
        /// <summary>
        /// 转诊意见
        /// </summary>
        [Column("ReflOpinion")]
        public string refl_opnn { get; set; }
        /// <summary>
        /// 经办开始日期 Yyyy-MM-dd hh:mm:ss
        /// </summary>
        [Column("BusinStartDate")]
        public string begndate { get; set; }
        /// <summary>
        /// 经办截止日期 Yyyy-MM-dd hh:mm:ss
        /// </summary>
        [Column("BusinEndDate")]
        public string enddate { get; set; }
        /// <summary>
        /// 转诊使用标志
        /// </summary>
        [Column("ReflUsedFlag")]
        public string refl_used_flag { get; set; }
    }

    /// <summary>
    /// 转诊记录取消出参
    /// </summary>
    public class HospitalTransferRecordOutput
    {
        /// <summary>
        /// 待遇申报转诊明细流水号
        /// </summary>
        public string trt_dcla_detl_sn { get; set; }
    }

    /// <summary>
    /// 转诊记录取消入参
    /// </summary>
    public class HospitalTransferRecordCancellationInput
    {
        /// <summary>
        /// 待遇申报转诊明细流水号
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
