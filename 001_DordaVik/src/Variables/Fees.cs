namespace DordaVik.Variables
{
    /// <summary>
    /// 费用信息
    /// </summary>
    public struct Fees
    {
    }
}
