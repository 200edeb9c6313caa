using Newtonsoft.Json;
using System;

namespace DordaVik.Entity.BaseLine.Response
{
    public class RespBase1101
    {
        /// <summary>
        /// JSON key is "baseinfo" while the property is baseInfo; keep the attribute when renaming,
        /// or Newtonsoft.Json will not bind the field.
        /// </summary>
        [JsonProperty("baseinfo")]
        public PersonBaseInfo baseInfo { get; set; }

        /// <summary>
        /// insuInfo is an array because one person can hold several insurance records; it is null
        /// when the key is absent from the reply.
        /// </summary>
        [JsonProperty("insuInfo")]
        public InsuredInfo[] insuInfo { get; set; }

        /// <summary>
        /// The JSON key "idetinfo" differs from the property name identityInfo, so this mapping
        /// depends on the attribute.
        /// </summary>
        [JsonProperty("idetinfo")]
        public IdentityInfo[] identityInfo { get; set; }
    }

    /// <summary>
    /// These property names match the JSON keys exactly, so they bind without attributes; renaming
    /// any of them breaks deserialization.
    /// </summary>
    public class PersonBaseInfo
    {
        /// <summary>
        /// 人员编号
        /// </summary>
        public string psn_no { get; set; }

        /// <summary>
        /// 人员证件类型
        /// C-身份证
        /// D-临时身份证
        /// I-港澳通行证
        /// K-军官证
        /// L-外国人证
        /// M-港澳台居民居住证
        /// P-台湾通行证
        /// Q-社会保障号码
        /// X-其他证件
        /// </summary>
        public string psn_cert_type { get; set; }

        /// <summary>
        /// 证件号码
        /// </summary>
        public string certno { get; set; }

        /// <summary>
        /// 人员姓名
        /// </summary>
        public string psn_name { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public string gend { get; set; }

        /// <summary>
        /// 民族
        /// 参见“民族类型代码表（MZ01.10.337）”
        /// </summary>
        public string naty { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime brdy { get; set; }

        /// <summary>
        /// 年龄
        /// </summary>
        public decimal age { get; set; }
    }

    /// <summary>
    /// The dates here are non-nullable DateTime, so a missing value deserializes to
    /// DateTime.MinValue rather than null.
    /// </summary>
    public class InsuredInfo
    {
        /// <summary>
        /// 余额
        /// </summary>
        public decimal balc { get; set; }

        /// <summary>
        /// 险种类型
        /// </summary>
        public string insutype { get; set; }

        /// <summary>
        /// 人员类型
        /// </summary>
        public string psn_type { get; set; }

        /// <summary>
        /// 人员参保状态
        /// </summary>
        public string psn_insu_stas { get; set; }

        /// <summary>
        /// 人员参保日期
        /// </summary>
        public DateTime psn_insu_date { get; set; }

        /// <summary>
        /// 暂停参保日期
        /// </summary>
        public DateTime paus_insu_date { get; set; }

        /// <summary>
        /// 特殊人员标识
        /// </summary>
        public string cvlserv_flag { get; set; }

        /// <summary>
        /// 参保地编码
        /// </summary>
        public string insuplc_admdvs { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string emp_name { get; set; }
    }

    /// <summary>
    /// begntime and endtime fall back to DateTime.MinValue when the reply leaves them out.
    /// </summary>
    public class IdentityInfo
    {
        /// <summary>
        /// 人员身份类型
        /// </summary>
        public string psn_idet_type { get; set; }

        /// <summary>
        /// 人员身份认定等级
        /// </summary>
        public string psn_type_lv { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string memo { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime begntime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime endtime { get; set; }

    }
}
