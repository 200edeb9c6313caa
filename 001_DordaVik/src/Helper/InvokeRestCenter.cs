/*
 * Sends one request body by HTTP POST to the URL held in Global.curEvt and returns the reply body.
 * Any failure becomes a -1 return code with a JSON error text in output, instead of an exception.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;

namespace DordaVik.Helper
{
    /// <summary>
    /// 以REST方式调用中心（移动支付）
    /// </summary>
    class InvokeRestCenter
    {
        /// <summary>
        /// 把请求报文POST到Global.curEvt.URL
        /// </summary>
        /// <param name="input">请求报文</param>
        /// <param name="output">返回报文</param>
        /// <param name="postJson">实际发送的报文</param>
        /// <returns>0成功，-1失败（output为success=false、message为错误信息的JSON）</returns>
        public int Business(string input, ref string output, ref string postJson)
        {
            // Set before the try, so the caller has it even when sending fails.
            postJson = input;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                request.ContentType = "application/json;charset=UTF-8";
                byte[] bData = Encoding.UTF8.GetBytes(input);
                // Counts UTF-8 bytes, not characters: "中a" is 4 bytes, not 2.
                request.ContentLength = bData.Length;
                // The body is written and its stream closed before GetResponse is called.
                using (Stream outData = request.GetRequestStream())
                {
                    outData.Write(bData, 0, bData.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    output = sr.ReadToEnd();
                }
                return 0;
            }
            catch (Exception ex)
            {
                // Also reached when the server answers with an HTTP error status, since
                // GetResponse throws WebException then. The reply body is not read in that case.
                output = new JObject { { "success", false }, { "message", "调用中心服务异常：" + ex.Message } }.ToString();
                return -1;
            }
        }
    }
}
