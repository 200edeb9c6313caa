/*
 * Holds one service's ip, url and authorization value; Global keeps one for HIS and one for
 * insurance.
 */
namespace DordaVik.Variables
{
    /// <summary>
    /// HIS/医保平台服务地址配置
    /// </summary>
    public struct IrisConfigue
    {
        public string ip;
        public string url;
        public string authorization;
    }
}
