namespace DordaVik
{
    /// <summary>
    /// 医保业务接口（HIS客户端通过此接口调用插件）
    /// </summary>
    public interface IInsuBusiness
    {
        /// <summary>
        /// 初始化（环境、签到）
        /// </summary>
        string Init(string InParam);

        /// <summary>
        /// 获取患者信息（读卡）
        /// </summary>
        string GetPatientInfo(string InParam);

        /// <summary>
        /// 登记
        /// </summary>
        string Register(string InParam);

        /// <summary>
        /// 费用上传
        /// </summary>
        string FeeUpload(string InParam);

        /// <summary>
        /// 结算
        /// </summary>
        string Settlement(string InParam);

        /// <summary>
        /// 辅助功能
        /// </summary>
        string AgentFun(string InParam);

        /// <summary>
        /// 下载
        /// </summary>
        string Download(string InParam);

        /// <summary>
        /// 平台直连
        /// </summary>
        string PlatformDirectConnect(string InParam);
    }
}
