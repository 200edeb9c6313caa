// Stand-in for the insurance centre's COM client component (ProgID yinhai.yh_hb_sctr): yh_hb_call posts the call
// to the stand-in server's centre endpoint and hands back its reply. Address: environment variable
// YINHAI_CENTER_URL, else http://127.0.0.1:18080/center. Body: the input JSON as given; header infno.
using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace YinHai
{
    /// <summary>
    /// 中心交易COM组件
    /// </summary>
    [ComVisible(true)]
    [ProgId("yinhai.yh_hb_sctr")]
    public class yh_hb_sctr
    {
        /// <summary>
        /// 调用中心交易
        /// </summary>
        /// <param name="infno">功能号</param>
        /// <param name="input">入参</param>
        /// <param name="output">出参</param>
        public void yh_hb_call(string infno, string input, ref string output)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Environment.GetEnvironmentVariable("YINHAI_CENTER_URL") ?? "http://127.0.0.1:18080/center");
            req.Method = "POST";
            req.ContentType = "application/json;charset=utf-8";
            req.Headers["infno"] = infno;
            byte[] body = Encoding.UTF8.GetBytes(input);
            using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
            using (WebResponse res = req.GetResponse())
            using (StreamReader sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
                output = sr.ReadToEnd();
        }
    }
}
