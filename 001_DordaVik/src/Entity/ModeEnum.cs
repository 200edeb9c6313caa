namespace DordaVik.Entity
{
    /// <summary>
    /// 接口模式
    /// </summary>
    public enum ModeEnum
    {
        /// <summary>
        /// REST请求接口
        /// </summary>
        REST
    }
}
