/*
 * Sends one center transaction: wraps the data part into the full request, invokes the service,
 * and returns 0 with the reply JSON or -1 with the parsed error text.
 */
using Newtonsoft.Json.Linq;
using DordaVik.Helper;

namespace DordaVik.Common
{
    /// <summary>
    /// 通过中心COM组件调用中心交易
    /// </summary>
    class InvokeComCenter
    {
        /// <summary>
        /// 调用中心交易
        /// </summary>
        /// <param name="infno">交易编号</param>
        /// <param name="input">交易入参（data部分），返回时为发送给中心的完整报文</param>
        /// <param name="output">成功时为中心返回JSON，失败时为错误信息</param>
        /// <returns>0成功，-1失败</returns>
        public int Business(string infno, ref string input, ref string output)
        {
            // Input is overwritten here, so callers get back the exact message that was sent.
            input = JsonHelper.setCenterInpar(infno, input);
            JObject jo = new InvokeHelper().invokeCenterService(infno, input);
            if (JsonHelper.parseCenterRtnValue(jo, out string errMsg) != 0)
            {
                output = errMsg;
                return -1;
            }
            output = jo.ToString();
            return 0;
        }
    }
}
