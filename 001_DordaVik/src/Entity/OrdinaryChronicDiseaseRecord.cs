using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace DordaVik.Entity
{
    /// <summary>
    /// 普通慢病记录入参
    /// </summary>
    public class ChronicDiseaseRecordInput : EntityBase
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
        /// 门诊慢特病病种代码
        /// </summary>
        [Column("ChronicDiseaseCode")]
        public string opsp_dise_code { get; set; }
        /// <summary>
        /// 门诊慢特病病种名称
        /// </summary>
        [Column("ChronicDiseaseDesc")]
        public string opsp_dise_name { get; set; }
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
        /// 经办机构编号
        /// </summary>
        [Column("BusinHospCode")]
        public string ide_fixmedins_no { get; set; }
        /// <summary>
        /// 经办机构名称
        /// </summary>
        [Column("BusinHospDesc")]
        public string ide_fixmedins_name { get; set; }
        /// <summary>
        /// 经办日期 Yyyy-MM-dd hh:mm:ss
        /// </summary>
        [Column("BusinDate")]
        public DateTime hosp_ide_date { get; set; }
        /// <summary>
        /// 经办人代码
        /// </summary>
        [Column("DoctorCode")]
        public string diag_dr_code { get; set; }
        /// <summary>
        /// 经办人名称
        /// </summary>
        [Column("DoctorDesc")]
        public string diag_dr_name { get; set; }
        /// <summary>
        /// 经办开始日期 Yyyy-MM-dd hh:mm:ss
        /// </summary>
        [Column("BusinStartDate")]
        public DateTime begndate { get; set; }
        /// <summary>
        /// 经办截止日期 Yyyy-MM-dd hh:mm:ss
        /// </summary>
        [Column("BusinEndDate")]
        public DateTime? enddate { get; set; }
    }

    /// <summary>
    /// 普通慢病记录出参
    /// </summary>
    public class ChronicDiseaseRecordOutput
    {
        /// <summary>
        /// 待遇申报慢病明细流水号
        /// </summary>
        [Column("DeclareNo")]
        public string trt_dcla_detl_sn { get; set; }
    }
}
