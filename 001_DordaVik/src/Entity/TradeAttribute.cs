using System;

namespace DordaVik.Entity
{
    /// <summary>
    /// 医保交易属性
    /// </summary>
    public class TradeAttribute : Attribute
    {
        /// <summary>
        /// 交易编号
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 交易名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 模式
        /// 默认为REST请求接口
        /// SOAP请求接口
        /// </summary>
        public ModeEnum Mode { get; set; }

        /// <summary>
        /// 构造商
        /// </summary>
        /// <param name="code">交易编号</param>
        /// <param name="name">交易名称</param>
        /// <param name="mode">接口模式</param>
        public TradeAttribute(string code, string name, ModeEnum mode)
        {
            // The mode is set explicitly here, so SOAP interfaces must use this constructor.
            Code = code;
            Name = name;
            Mode = mode;
        }

        /// <summary>
        /// 构造商
        /// </summary>
        /// <param name="code">交易编号</param>
        /// <param name="name">交易名称</param>
        public TradeAttribute(string code, string name)
        {
            Code = code;
            Name = name;
            // Omitting the mode means the interface is called over REST.
            Mode = ModeEnum.REST;
        }
    }
}
