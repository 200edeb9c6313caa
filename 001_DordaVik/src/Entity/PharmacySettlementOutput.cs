using System.Collections.Generic;

namespace DordaVik.Entity
{
    /// <summary>
    /// 药店购药出参
    /// </summary>
    public class PharmacySettlementOutput
    {
        /// <summary>
        /// 结算信息
        /// </summary>
        public SetlInfo setlinfo { get; set; }
        /// <summary>
        /// 结算明细
        /// </summary>
        public SetlDetail setldetail { get; set; }
        /// <summary>
        /// 费用明细负面清单信息
        /// </summary>
        public List<DetlCutInfo> detlcutinfo { get; set; }
    }
}
