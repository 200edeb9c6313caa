using System.Collections.Generic;

namespace DordaVik.Entity
{
    /// <summary>
    /// 药店购药入参
    /// </summary>
    public class PharmacySettlementInput
    {

        /// <summary>
        /// 药品信息
        /// </summary>
        public DrugInfo druginfo { get; set; }
        /// <summary>
        /// 药品明细
        /// </summary>
        public List<DrugDetail> drugdetail { get; set; }
    }
}
