using System.Data.Linq.Mapping;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DordaVik.Entity.BaseLine.ElectronicSettlementCertificate
{
    /// <summary>
    /// 2402 电子结算凭证上传结果查询出参
    /// </summary>
    internal class QueryEcSettlCertUploadResultOut : EntityBase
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
        /// 版式文件保存结果
        /// 0: 未保存
        /// 1: 保存成功
        /// 2: 保存异常
        /// </summary>
        [Column(Name = "FtfileSavRslt", Storage = null, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("版式文件保存结果")]
        public string FtfileSavRslt { get; set; }


        /// <summary>
        /// 关联关系核验结果
        /// 1:成功
        /// 2:失败
        /// </summary>
        [Column(Name = "ChkRslt", Storage = null, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("关联关系核验结果")]
        public string ChkRslt { get; set; }


        /// <summary>
        /// 保存失败原因
        /// </summary>
        [Column(Name = "SavFaleRea", Storage = null, DbType = "VarChar(200)")]
        [StringLength(200)]
        [DisplayName("保存失败原因")]
        public string SavFaleRea { get; set; }
    }
}
