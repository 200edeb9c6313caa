/*
 * Maps each transaction to its code through a TradeAttribute read by reflection; for example,
 * PreAnalysisFeedback.GetCode() returns "3103". Every member needs the attribute, or GetCode
 * throws.
 */
using System.Reflection;
using DordaVik.Entity;

namespace DordaVik.Common
{
    /// <summary>
    /// 医保交易
    /// </summary>
    public enum TradeEnum
    {
        /// <summary>
        /// 事前事中服务反馈服务
        /// </summary>
        [Trade("3103", "事前事中服务反馈服务")]
        PreAnalysisFeedback
    }

    public static class TradeEnumExtensions
    {
        /// <summary>
        /// 获取交易编号（TradeAttribute.Code）
        /// </summary>
        public static string GetCode(this TradeEnum trade)
        {
            return typeof(TradeEnum).GetField(trade.ToString()).GetCustomAttribute<TradeAttribute>().Code;
        }
    }
}
