/*
 * Pairs one SettleInfo with a list of SettleDetail items; both stay null until assigned.
 */
using System.Collections.Generic;

namespace DordaVik.Entity
{
    public class OutpatientPreSettlementOutput
    {
        public SettleInfo settleInfo { get; set; }

        public List<SettleDetail> settleDetail { get; set; }
    }
}
