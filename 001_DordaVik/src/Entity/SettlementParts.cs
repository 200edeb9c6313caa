namespace DordaVik.Entity
{
    /// <summary>
    /// 住院预结算返回
    /// </summary>
    public class InpatientPreSettlementInfoOutput { }

    /// <summary>
    /// 门诊预结算结算信息
    /// </summary>
    public class SettleInfo { }

    /// <summary>
    /// 门诊预结算基金明细
    /// </summary>
    public class SettleDetail { }

    /// <summary>
    /// 药店预结算结算信息
    /// </summary>
    public class SettlementInfo { }

    /// <summary>
    /// 药店预结算基金明细
    /// </summary>
    public class SettlementFundItem { }

    /// <summary>
    /// 药店预结算费用明细负面信息
    /// </summary>
    public class DetailCutInfo { }

    /// <summary>
    /// 药店购药信息
    /// </summary>
    public class DrugInfo { }

    /// <summary>
    /// 药店购药明细
    /// </summary>
    public class DrugDetail { }

    /// <summary>
    /// 药店结算结算信息
    /// </summary>
    public class SetlInfo { }

    /// <summary>
    /// 药店结算基金明细
    /// </summary>
    public class SetlDetail { }

    /// <summary>
    /// 药店结算费用明细负面信息
    /// </summary>
    public class DetlCutInfo { }
}
