using System.Collections.Generic;

namespace DordaVik.Entity
{
    /// <summary>
    /// 药店购药预结算返回
    /// </summary>
    public class PharmacyPreSettlementOutput
    {
        /// <summary>
        /// 结算信息
        /// </summary>
        public SettlementInfo setlinfo { get; set; }
        /// <summary>
        /// 结算基金明细信息
        /// </summary>
        public List<SettlementFundItem> setldetail { get; set; }
        /// <summary>
        /// 费用明细负面信息
        /// </summary>
        public List<DetailCutInfo> detlcutinfo { get; set; }

    }
}
