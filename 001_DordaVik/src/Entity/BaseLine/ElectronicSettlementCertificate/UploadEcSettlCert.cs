/*
 * Defines the request shape for a first upload of electronic settlement certificates. A header
 * carries the institution, certificate count, business period, batch number, file name, packed
 * file content and upload mode, together with a list of per-certificate relation records. Property
 * names here are camelCase, while each Column attribute's Name is PascalCase and matches the names
 * used by the re-upload types. The database column names are therefore the same even though the
 * property names differ. StringLength limits are checked only when DataAnnotations validation
 * runs, and both types are internal to the assembly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace DordaVik.Entity.BaseLine.ElectronicSettlementCertificate
{
    /// <summary>
    /// Header of a first-upload request. Unlike the re-upload header, elecSetlCertCnt has no Range
    /// attribute, so validation places no bound on it. The count and the length of upldDetlList are
    /// independent values, and neither is derived from the other. upldDetlList has no Column
    /// attribute and is not a mapped column. ftfileCompac is VarChar(MAX) with
    /// StringLength(int.MaxValue), which leaves it without an effective length cap. filename is the
    /// only header column marked CanBeNull = true.
    /// </summary>
    class UploadEcSettlCertIn : EntityBase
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
        /// 电子结算凭证数量
        /// </summary>
        [Column(Name = "ElecSetlCertCnt", Storage = null, DbType = "Int")]
        [DisplayName("电子结算凭证数量")]
        public int elecSetlCertCnt { get; set; }
        /// <summary>
        /// 业务区间
        /// </summary>
        [Column(Name = "BizStsb", Storage = null, DbType = "VarChar(30)")]
        [StringLength(30)]
        [DisplayName("业务区间")]
        public string bizStsb { get; set; }
        /// <summary>
        /// 上传批次号
        /// </summary>
        [Column(Name = "UpldBchno", Storage = null, DbType = "VarChar(50)")]
        [StringLength(50)]
        [DisplayName("上传批次号")]
        public string upldBchno { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        [Column(Name = "Filename", Storage = null, DbType = "VarChar(200)", CanBeNull = true)]
        [StringLength(200)]
        [DisplayName("文件名称")]
        public string filename { get; set; }
        /// <summary>
        /// 版式文件压缩包
        /// </summary>
        [Column(Name = "FtfileCompac", Storage = null, DbType = "VarChar(MAX)")]
        [StringLength(int.MaxValue)]
        [DisplayName("版式文件压缩包")]
        public string ftfileCompac { get; set; }
        /// <summary>
        /// 结算凭证关联关系列表
        /// </summary>
        [DisplayName("结算凭证关联关系列表")]
        public List<SettlementCertificateRelation> upldDetlList { get; set; }
        /// <summary>
        /// 上传模式
        /// </summary>
        [Column(Name = "UpldMode", Storage = null, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("上传模式")]
        public string upldMode { get; set; }
    }
    /// <summary>
    /// One certificate record in a first-upload batch. It maps the same columns as ReUploadDetlDTO
    /// except the original-certificate code and number, original upload way, reason and error-flag
    /// columns, which only the re-upload record has. billDate and medfeeSumamt cannot be null, so a
    /// record that never sets them holds DateTime.MinValue and 0. setlTime, inscpAmt and hifpPay
    /// may stay null. The money columns use Decimal(16,2), so the largest value that fits is
    /// 99999999999999.99, with 14 integer digits and 2 decimals.
    /// </summary>
    class SettlementCertificateRelation
    {
        /// <summary>
        /// 电子结算凭证代码
        /// </summary>
        [Column(Name = "ElecSetlCertCode", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("电子结算凭证代码")]
        public string elecSetlCertCode { get; set; }
        /// <summary>
        /// 电子结算凭证号码
        /// </summary>
        [Column(Name = "ElecSetlCertNo", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("电子结算凭证号码")]
        public string elecSetlCertNo { get; set; }
        /// <summary>
        /// 电子结算凭证校验码
        /// </summary>
        [Column(Name = "ElecSetlCertChkcode", Storage = null, DbType = "VarChar(20)", CanBeNull = true)]
        [StringLength(20)]
        [DisplayName("电子结算凭证校验码")]
        public string elecSetlCertChkcode { get; set; }
        /// <summary>
        /// 电子结算凭证类型
        /// </summary>
        [Column(Name = "ElecSetlCertType", Storage = null, DbType = "VarChar(20)", CanBeNull = true)]
        [StringLength(20)]
        [DisplayName("电子结算凭证类型")]
        public string elecSetlCertType { get; set; }
        /// <summary>
        /// 凭证结算类型
        /// </summary>
        [Column(Name = "CertSetlType", Storage = null, DbType = "VarChar(3)", CanBeNull = true)]
        [StringLength(3)]
        [DisplayName("凭证结算类型")]
        public string certSetlType { get; set; }
        /// <summary>
        /// 就诊类型
        /// </summary>
        [Column(Name = "MdtrtType", Storage = null, DbType = "VarChar(3)", CanBeNull = true)]
        [StringLength(3)]
        [DisplayName("就诊类型")]
        public string mdtrtType { get; set; }
        /// <summary>
        /// 开票日期
        /// </summary>
        [Column(Name = "BillDate", Storage = null, DbType = "Date")]
        [DisplayName("开票日期")]
        public DateTime billDate { get; set; }
        /// <summary>
        /// 医疗费总额
        /// </summary>
        [Column(Name = "MedfeeSumamt", Storage = null, DbType = "Decimal(16,2)")]
        [DisplayName("医疗费总额")]
        public decimal medfeeSumamt { get; set; }
        /// <summary>
        /// 参保地医保区划
        /// </summary>
        [Column(Name = "InsuplcAdmdvs", Storage = null, DbType = "VarChar(6)", CanBeNull = true)]
        [StringLength(6)]
        [DisplayName("参保地医保区划")]
        public string insuplcAdmdvs { get; set; }
        /// <summary>
        /// 业务流水号
        /// </summary>
        [Column(Name = "BizSn", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("业务流水号")]
        public string bizSn { get; set; }
        /// <summary>
        /// 结算ID
        /// </summary>
        [Column(Name = "SetlId", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("结算ID")]
        public string setlId { get; set; }
        /// <summary>
        /// 结算时间
        /// </summary>
        [Column(Name = "SetlTime", Storage = null, DbType = "DateTime", CanBeNull = true)]
        [DisplayName("结算时间")]
        public DateTime? setlTime { get; set; }
        /// <summary>
        /// 人员编号
        /// </summary>
        [Column(Name = "PsnNo", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("人员编号")]
        public string psnNo { get; set; }
        /// <summary>
        /// 人员姓名
        /// </summary>
        [Column(Name = "PsnName", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("人员姓名")]
        public string psnName { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        [Column(Name = "Certno", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("证件号码")]
        public string certno { get; set; }
        /// <summary>
        /// 险种类型
        /// </summary>
        [Column(Name = "Insutype", Storage = null, DbType = "VarChar(6)", CanBeNull = true)]
        [StringLength(6)]
        [DisplayName("险种类型")]
        public string insutype { get; set; }
        /// <summary>
        /// 符合范围金额
        /// </summary>
        [Column(Name = "InscpAmt", Storage = null, DbType = "Decimal(16,2)", CanBeNull = true)]
        [DisplayName("符合范围金额")]
        public decimal? inscpAmt { get; set; }
        /// <summary>
        /// 统筹基金支出
        /// </summary>
        [Column(Name = "HifpPay", Storage = null, DbType = "Decimal(16,2)", CanBeNull = true)]
        [DisplayName("统筹基金支出")]
        public decimal? hifpPay { get; set; }
        /// <summary>
        /// 主要诊断代码
        /// </summary>
        [Column(Name = "MaindiagCode", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("主要诊断代码")]
        public string maindiagCode { get; set; }
        /// <summary>
        /// 主要诊断名称
        /// </summary>
        [Column(Name = "MaindiagName", Storage = null, DbType = "VarChar(255)", CanBeNull = true)]
        [StringLength(255)]
        [DisplayName("主要诊断名称")]
        public string maindiagName { get; set; }
        /// <summary>
        /// 次要诊断代码
        /// </summary>
        [Column(Name = "ScddiagCode", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("次要诊断代码")]
        public string scddiagCode { get; set; }
        /// <summary>
        /// 次要诊断名称
        /// </summary>
        [Column(Name = "ScddiagName", Storage = null, DbType = "VarChar(255)", CanBeNull = true)]
        [StringLength(255)]
        [DisplayName("次要诊断名称")]
        public string scddiagName { get; set; }
        /// <summary>
        /// 就医地医保区划
        /// </summary>
        [Column(Name = "MdtrtareaAdmdvs", Storage = null, DbType = "VarChar(6)", CanBeNull = true)]
        [StringLength(6)]
        [DisplayName("就医地医保区划")]
        public string mdtrtareaAdmdvs { get; set; }
        /// <summary>
        /// 扩展字段
        /// </summary>
        [Column(Name = "ExtFld", Storage = null, DbType = "VarChar(4000)", CanBeNull = true)]
        [StringLength(4000)]
        [DisplayName("扩展字段")]
        public string extFld { get; set; }
    }
}
