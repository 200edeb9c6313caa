using System.ComponentModel.DataAnnotations.Schema;

namespace DordaVik.Entity
{
    /// <summary>
    /// 转诊记录登记入参
    /// </summary>
    public class PersonFixedPointRecordInput : EntityBase
    {
        /// <summary>
        /// 个人编号
        /// </summary>
        [Column("PersonnelNO")]
        public string psn_no { get; set; }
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
        /// 经办类别
        /// </summary>
        [Column("BusinAppyType")]
        public string biz_appy_type { get; set; }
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
        /// 经办人
        /// </summary>
        [Column("AgnterName")]
        public string agnter_name { get; set; }
        /// <summary>
        /// 经办人证件类型
        /// </summary>
        [Column("AgnterCertType")]
        public string agnter_cert_type { get; set; }
        /// <summary>
        /// 经办人证件号
        /// </summary>
        [Column("AgnterCertNo")]
        public string agnter_certno { get; set; }
        /// <summary>
        /// 经办人电话
        /// </summary>
        [Column("AgnterTelephone")]
        public string agnter_tel { get; set; }
        /// <summary>
        /// 经办人地址
        /// </summary>
        [Column("AgnterAddress")]
        public string agnter_addr { get; set; }
        /// <summary>
        /// 经办人与被办理人关系
        /// </summary>
        [Column("AgnterRelation")]
        public string agnter_rlts { get; set; }
        /// <summary>
        /// 定点编号
        /// </summary>
        [Column("FixedNo")]
        public string fix_srt_no { get; set; }
        /// <summary>
        /// 经办机构编号
        /// </summary>
        [Column("BusinHospCode")]
        public string fixmedins_code { get; set; }
        /// <summary>
        /// 经办机构名称
        /// </summary>
        [Column("BusinHospDesc")]
        public string fixmedins_name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [Column("Memo")]
        public string memo { get; set; }
        /// <summary>
        /// 定点类型
        /// </summary>
        public string fix_local_type { get; set; }
        /// <summary>
        /// 定点主/辅标志
        /// </summary>
        public string fix_main_scd_flag { get; set; }
    }
    /// <summary>
    /// 转诊记录出参
    /// </summary>
    public class PersonFixedPointRecordOutput
    {
        /// <summary>
        /// 代遇申报转诊明细流水号
        /// </summary>
        public string trt_dcla_detl_sn { get; set; }
    }

}
