using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DordaVik.Entity.BaseLine.ElectronicSettlementCertificate
{
    /// <summary>
    /// 2401 电子结算凭证查验出参
    /// </summary>
    internal class QueryEcSettlCertStatusOut : EntityBase
    {
        
        /// <summary>
        /// 电子结算凭证代码
        /// </summary>
        [Column(Name = "ElecSetlCertCode", Storage = null, DbType = "VarChar(50)")]
        [StringLength(50)]
        [DisplayName("电子结算凭证代码")]
        public string ElecSetlCertCode { get; set; }


        /// <summary>
        /// 电子结算凭证号码
        /// </summary>
        [Column(Name = "ElecSetlCertNo", Storage = null, DbType = "VarChar(50)")]
        [StringLength(50)]
        [DisplayName("电子结算凭证号码")]
        public string ElecSetlCertNo { get; set; }


        /// <summary>
        /// 电子结算凭证校验码
        /// </summary>
        [Column(Name = "ElecSetlCertChkcode", Storage = null, DbType = "VarChar(20)")]
        [StringLength(20)]
        [DisplayName("电子结算凭证校验码")]
        public string ElecSetlCertChkcode { get; set; }


        /// <summary>
        /// 电子结算凭证类型
        /// </summary>
        [Column(Name = "ElecSetlCertType", Storage = null, DbType = "VarChar(20)")]
        [StringLength(20)]
        [DisplayName("电子结算凭证类型")]
        public string ElecSetlCertType { get; set; }


        /// <summary>
        /// 凭证结算类型
        /// </summary>
        [Column(Name = "CertSetlType", Storage = null, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("凭证结算类型")]
        public string CertSetlType { get; set; }


        /// <summary>
        /// 冲红标志
        /// </summary>
        [Column(Name = "RhredFlag", Storage = null, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("冲红标志")]
        public string RhredFlag { get; set; }


        /// <summary>
        /// 报销标志
        /// </summary>
        [Column(Name = "ReimFlag", Storage = null, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("报销标志")]
        public string ReimFlag { get; set; }
    }
}
