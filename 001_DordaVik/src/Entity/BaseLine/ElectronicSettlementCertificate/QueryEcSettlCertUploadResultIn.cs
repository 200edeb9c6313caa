using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DordaVik.Entity.BaseLine.ElectronicSettlementCertificate
{
    /// <summary>
    /// 2402 电子结算凭证上传结果查询入参
    /// </summary>
    internal class QueryEcSettlCertUploadResultIn : EntityBase
    {
        /// <summary>
        /// 定点医疗机构编号
        /// </summary>
        [Column(Name = "FixmedinsCode", Storage = null, DbType = "VarChar(30)")]
        [StringLength(30)]
        [DisplayName("定点医疗机构编号")]
        public string fixmedinsCode { get; set; }


        /// <summary>
        /// 定点医疗机构名称
        /// </summary>
        [Column(Name = "FixmedinsName", Storage = null, DbType = "VarChar(255)")]
        [StringLength(255)]
        [DisplayName("定点医疗机构名称")]
        public string fixmedinsName { get; set; }


        /// <summary>
        /// 业务区间
        /// 格式：yyyyMM，年-月
        /// </summary>
        [Column(Name = "BizStsb", Storage = null, DbType = "VarChar(30)")]
        [StringLength(30)]
        [DisplayName("业务区间")]
        public string bizStsb { get; set; }


        /// <summary>
        /// 上传批次号
        /// </summary>
        [Column(Name = "UpldBchno", Storage = null, DbType = "VarChar(20)")]
        [StringLength(20)]
        [DisplayName("上传批次号")]
        public string upldBchno { get; set; }
    }
}
