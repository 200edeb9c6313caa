/*
 * Defines the request and response shapes for re-uploading a batch of electronic settlement
 * certificates. A header type carries the institution, business period, batch number, upload mode,
 * packed file content, file name and a certificate count, and it holds a list of per-certificate
 * detail records. None of the types has behaviour, so every rule lives in attributes. LINQ to SQL
 * Column attributes fix column names and database types, while StringLength and Range only take
 * effect when DataAnnotations validation is run on an instance. All three types are internal, so
 * only code in the same assembly can use them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Linq.Mapping;

namespace DordaVik.Entity.BaseLine.ElectronicSettlementCertificate
{
    /// <summary>
    /// Header of a re-upload request. Storage = null on each Column names no backing field, so LINQ
    /// to SQL reads and writes through the property itself. ReUploadDetlDTOList has no Column
    /// attribute, so the mapping does not treat it as a column and it travels only on the object.
    /// ElecSetlCertCnt is stored separately from the list, and neither value is computed from the
    /// other. Its Range(0, int.MaxValue) rejects a negative count only under validation.
    /// FtfileCompac is VarChar(MAX) with StringLength(int.MaxValue), so validation puts no
    /// practical length cap on it.
    /// </summary>
    class ReUploadEcSettlCertIn: EntityBase
    {
        /// <summary>
        /// 定点医疗机构编号
        /// </summary>
        [Column(Name = "FixmedinsCode", Storage = null, DbType = "VarChar(30)")]
        [StringLength(30)]
        [DisplayName("定点医疗机构编号")]
        public string FixmedinsCode { get; set; }
        /// <summary>
        /// 定点医疗机构名称
        /// </summary>
        [Column(Name = "FixmedinsName", Storage = null, DbType = "VarChar(255)")]
        [StringLength(255)]
        [DisplayName("定点医疗机构名称")]
        public string FixmedinsName { get; set; }
        /// <summary>
        /// 业务区间
        /// </summary>
        [Column(Name = "BizStsb", Storage = null, DbType = "VarChar(30)")]
        [StringLength(30)]
        [DisplayName("业务区间")]
        public string BizStsb { get; set; }
        /// <summary>
        /// 上传批次号
        /// </summary>
        [Column(Name = "UpldBchno", Storage = null, DbType = "VarChar(50)")]
        [StringLength(50)]
        [DisplayName("上传批次号")]
        public string UpldBchno { get; set; }
        /// <summary>
        /// 结算凭证关联关系列表
        /// </summary>
        [DisplayName("结算凭证关联关系列表")]
        public List<ReUploadDetlDTO> ReUploadDetlDTOList { get; set; }
        /// <summary>
        /// 上传模式
        /// </summary>
        [Column(Name = "UpldMode", Storage = null, DbType = "VarChar(3)")]
        [StringLength(3)]
        [DisplayName("上传模式")]
        public string UpldMode { get; set; }
        /// <summary>
        /// 文件压缩包
        /// </summary>
        [Column(Name = "FtfileCompac", Storage = null, DbType = "VarChar(MAX)")]
        [StringLength(int.MaxValue)]
        [DisplayName("文件压缩包")]
        public string FtfileCompac { get; set; }
        /// <summary>
        /// 电子结算凭证数量
        /// </summary>
        [Column(Name = "ElecSetlCertCnt", Storage = null, DbType = "Int")]
        [Range(0, int.MaxValue)]
        [DisplayName("电子结算凭证数量")]
        public int ElecSetlCertCnt { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        [Column(Name = "Filename", Storage = null, DbType = "VarChar(200)", CanBeNull = true)]
        [StringLength(200)]
        [DisplayName("文件名称")]
        public string Filename { get; set; }
    }
    /// <summary>
    /// One certificate entry in a re-upload batch. BillDate and MedfeeSumamt are non-nullable, so
    /// an entry that never sets them still holds DateTime.MinValue and 0. SetlTime, InscpAmt and
    /// HifpPay are nullable and may stay empty. The money columns are Decimal(16,2), which allows
    /// at most 14 digits before the point and 2 after: 12345.67 fits, but 12345.678 has one
    /// fraction digit too many. Beyond the columns it shares with SettlementCertificateRelation, it
    /// adds InitElecSetlCertCode, InitElecSetlCertNo, InitUpldWay, Rea and CertCodeNoErrFlag. Their
    /// display names mark these as the original code, original number, original upload way, reason
    /// and code/number error flag.
    /// </summary>
    class ReUploadDetlDTO
    {
        /// <summary>
        /// 电子结算凭证代码
        /// </summary>
        [Column(Name = "ElecSetlCertCode", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("电子结算凭证代码")]
        public string ElecSetlCertCode { get; set; }
        /// <summary>
        /// 电子结算凭证号码
        /// </summary>
        [Column(Name = "ElecSetlCertNo", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("电子结算凭证号码")]
        public string ElecSetlCertNo { get; set; }
        /// <summary>
        /// 电子结算凭证校验码
        /// </summary>
        [Column(Name = "ElecSetlCertChkcode", Storage = null, DbType = "VarChar(20)", CanBeNull = true)]
        [StringLength(20)]
        [DisplayName("电子结算凭证校验码")]
        public string ElecSetlCertChkcode { get; set; }
        /// <summary>
        /// 电子结算凭证类型
        /// </summary>
        [Column(Name = "ElecSetlCertType", Storage = null, DbType = "VarChar(20)", CanBeNull = true)]
        [StringLength(20)]
        [DisplayName("电子结算凭证类型")]
        public string ElecSetlCertType { get; set; }
        /// <summary>
        /// 凭证结算类型
        /// </summary>
        [Column(Name = "CertSetlType", Storage = null, DbType = "VarChar(3)", CanBeNull = true)]
        [StringLength(3)]
        [DisplayName("凭证结算类型")]
        public string CertSetlType { get; set; }
        /// <summary>
        /// 就诊类型
        /// </summary>
        [Column(Name = "MdtrtType", Storage = null, DbType = "VarChar(3)", CanBeNull = true)]
        [StringLength(3)]
        [DisplayName("就诊类型")]
        public string MdtrtType { get; set; }
        /// <summary>
        /// 开票日期
        /// </summary>
        [Column(Name = "BillDate", Storage = null, DbType = "Date")]
        [DisplayName("开票日期")]
        public DateTime BillDate { get; set; }
        /// <summary>
        /// 医疗费总额
        /// </summary>
        [Column(Name = "MedfeeSumamt", Storage = null, DbType = "Decimal(16,2)")]
        [DisplayName("医疗费总额")]
        public Decimal MedfeeSumamt { get; set; }
        /// <summary>
        /// 参保地医保区划
        /// </summary>
        [Column(Name = "InsuplcAdmdvs", Storage = null, DbType = "VarChar(6)", CanBeNull = true)]
        [StringLength(6)]
        [DisplayName("参保地医保区划")]
        public string InsuplcAdmdvs { get; set; }
        /// <summary>
        /// 业务流水号
        /// </summary>
        [Column(Name = "BizSn", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("业务流水号")]
        public string BizSn { get; set; }
        /// <summary>
        /// 结算ID
        /// </summary>
        [Column(Name = "SetlId", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("结算ID")]
        public string SetlId { get; set; }
        /// <summary>
        /// 结算时间
        /// </summary>
        [Column(Name = "SetlTime", Storage = null, DbType = "DateTime", CanBeNull = true)]
        [DisplayName("结算时间")]
        public DateTime? SetlTime { get; set; }
        /// <summary>
        /// 人员编号
        /// </summary>
        [Column(Name = "PsnNo", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("人员编号")]
        public string PsnNo { get; set; }
        /// <summary>
        /// 人员姓名
        /// </summary>
        [Column(Name = "PsnName", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("人员姓名")]
        public string PsnName { get; set; }
        /// <summary>
        /// 证件号码
        /// </summary>
        [Column(Name = "Certno", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("证件号码")]
        public string Certno { get; set; }
        /// <summary>
        /// 险种类型
        /// </summary>
        [Column(Name = "Insutype", Storage = null, DbType = "VarChar(6)", CanBeNull = true)]
        [StringLength(6)]
        [DisplayName("险种类型")]
        public string Insutype { get; set; }
        /// <summary>
        /// 符合范围金额
        /// </summary>
        [Column(Name = "InscpAmt", Storage = null, DbType = "Decimal(16,2)", CanBeNull = true)]
        [DisplayName("符合范围金额")]
        public decimal? InscpAmt { get; set; }
        /// <summary>
        /// 统筹基金支出
        /// </summary>
        [Column(Name = "HifpPay", Storage = null, DbType = "Decimal(16,2)", CanBeNull = true)]
        [DisplayName("统筹基金支出")]
        public decimal? HifpPay { get; set; }
        /// <summary>
        /// 主要诊断代码
        /// </summary>
        [Column(Name = "MaindiagCode", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("主要诊断代码")]
        public string MaindiagCode { get; set; }
        /// <summary>
        /// 主要诊断名称
        /// </summary>
        [Column(Name = "MaindiagName", Storage = null, DbType = "VarChar(255)", CanBeNull = true)]
        [StringLength(255)]
        [DisplayName("主要诊断名称")]
        public string MaindiagName { get; set; }
        /// <summary>
        /// 次要诊断代码
        /// </summary>
        [Column(Name = "ScddiagCode", Storage = null, DbType = "VarChar(30)", CanBeNull = true)]
        [StringLength(30)]
        [DisplayName("次要诊断代码")]
        public string ScddiagCode { get; set; }
        /// <summary>
        /// 次要诊断名称
        /// </summary>
        [Column(Name = "ScddiagName", Storage = null, DbType = "VarChar(255)", CanBeNull = true)]
        [StringLength(255)]
        [DisplayName("次要诊断名称")]
        public string ScddiagName { get; set; }
        /// <summary>
        /// 就医地医保区划
        /// </summary>
        [Column(Name = "MdtrtareaAdmdvs", Storage = null, DbType = "VarChar(6)", CanBeNull = true)]
        [StringLength(6)]
        [DisplayName("就医地医保区划")]
        public string MdtrtareaAdmdvs { get; set; }
        /// <summary>
        /// 原电子结算凭证代码
        /// </summary>
        [Column(Name = "InitElecSetlCertCode", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("原电子结算凭证代码")]
        public string InitElecSetlCertCode { get; set; }
        /// <summary>
        /// 原电子结算凭证号码
        /// </summary>
        [Column(Name = "InitElecSetlCertNo", Storage = null, DbType = "VarChar(50)", CanBeNull = true)]
        [StringLength(50)]
        [DisplayName("原电子结算凭证号码")]
        public string InitElecSetlCertNo { get; set; }
        /// <summary>
        /// 原上传方式
        /// </summary>
        [Column(Name = "InitUpldWay", Storage = null, DbType = "VarChar(3)", CanBeNull = true)]
        [StringLength(3)]
        [DisplayName("原上传方式")]
        public string InitUpldWay { get; set; }
        /// <summary>
        /// 原因
        /// </summary>
        [Column(Name = "Rea", Storage = null, DbType = "VarChar(200)", CanBeNull = true)]
        [StringLength(200)]
        [DisplayName("原因")]
        public string Rea { get; set; }
        /// <summary>
        /// 凭证代码号码错误标志
        /// </summary>
        [Column(Name = "CertCodeNoErrFlag", Storage = null, DbType = "VarChar(3)", CanBeNull = true)]
        [StringLength(3)]
        [DisplayName("凭证代码号码错误标志")]
        public string CertCodeNoErrFlag { get; set; }
        /// <summary>
        /// 扩展字段
        /// </summary>
        [Column(Name = "ExtFld", Storage = null, DbType = "VarChar(4000)", CanBeNull = true)]
        [StringLength(4000)]
        [DisplayName("扩展字段")]
        public string ExtFld { get; set; }
    }
    /// <summary>
    /// Response type for the re-upload. It declares no members of its own, so anything it carries
    /// comes from EntityBase.
    /// </summary>
    class ReUploadEcSettlCertOut : EntityBase
    {

    }
}
