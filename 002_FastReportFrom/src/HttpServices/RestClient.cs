/*
 * Posts JSON strings to two HTTP endpoints, HIS and the local InsuPT interface. Their address,
 * path and Authorization value come from the INI file read through IniFile. HISHTTPServices lets
 * the caller override each setting, while InsuPTHTTPServices always uses the INI values and writes
 * the request and the response to the daily log through FileClass. Both end in Post, which joins
 * address and path with a slash and returns the response body as UTF-8 text. Network and HTTP
 * errors propagate to the caller.
 */
using FileInfoClass;
using Ini;
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;

namespace HttpServices
{
    public class RestClient
    {
        FileClass fileclass = new FileClass();
        /// <summary>
        /// Set from the LOG/path INI entry on each InsuPTHTTPServices call.
        /// </summary>
        string logPath = "";

        /// <summary>
        /// 将请求的Json字符串发送给His
        /// </summary>
        /// <param name="data">请求的Json字符串</param>
        /// <returns></returns>
        public string HISHTTPServices(string data, string ip = "", string url = "", string authorization = "")
        {
            IniFile _file = new IniFile();
            string HISIP = ip;
            string HISURL = url;
            string authorization1= authorization;
            // An empty argument means the INI value for that setting is used.
            if (ip == "")
            {

                HISIP = _file.IniReadValue("HIS", "ip");
            }
            if (url == "")
            {
                HISURL = _file.IniReadValue("HIS", "url");
            }
            if (authorization == "")
            {
                authorization1 = _file.IniReadValue("HIS", "authorization");
            }
            if (HISIP.IndexOf(HISURL)>-1)
            {
                HISURL = "";
            }
            return Post(data, HISIP, HISURL, authorization1);
        }

        /// <summary>
        /// 将请求发送给本地医保接口
        /// </summary>
        /// <param name="methodName">方法的字符串</param>
        /// <param name="data">请求的Json字符串</param>
        /// <returns></returns>
        public string InsuPTHTTPServices(string methodName,string data)
        {
            IniFile _file = new IniFile();
            logPath = _file.IniReadValue("LOG", "path");
            fileclass.WriteLogFile(logPath, System.DateTime.Now.TimeOfDay.ToString() + "-->" + methodName + " in: " + data);
            string ip = _file.IniReadValue("InsuPT", "ip");
            string url = _file.IniReadValue("InsuPT", "url");
            string authorization = _file.IniReadValue("InsuPT", "authorization");
            string returnString = Post(data, ip, url, authorization);
            fileclass.WriteLogFile(logPath, System.DateTime.Now.TimeOfDay.ToString() + "-->" + methodName + " out: " + returnString);
            return returnString;
        }

        public string Get(string hisip,string uri)
        {
            // The address and path are joined with a slash, so neither should carry its own
            // separator at the join.
            string baseAddress = string.Format("{0}/{1}", hisip,uri);
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(baseAddress);
            HttpWebResponse res = (HttpWebResponse)myHttpWebRequest.GetResponse();
            StreamReader sr = new StreamReader(res.GetResponseStream(), System.Text.Encoding.UTF8);
            string ret = sr.ReadToEnd();
            sr.Close();
            res.Close();
            return ret;
        }
        public string Post(string data, string hisip, string hisurl, string hisauthorization)
        {
            string baseAddress = string.Format("{0}/{1}", hisip, hisurl);
            // This is a process-wide setting that affects every later request in the application,
            // not just this one.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;//.NET 4.0以下需要强制设置
            HttpWebRequest myHttpWebRequest = (HttpWebRequest)WebRequest.Create(baseAddress);
            //请求的方式
            byte[] postBytes = Encoding.GetEncoding("UTF-8").GetBytes(data);
            myHttpWebRequest.Method = "POST";
            myHttpWebRequest.ContentLength = postBytes.Length;
            myHttpWebRequest.ContentType = "application/json";
            //认证
            if (hisauthorization != null)
            {
                // Values read from the INI file are empty strings rather than null, so they still
                // pass this check.
                myHttpWebRequest.Headers.Add("Authorization", hisauthorization);
            }
            // At most one redirect is followed automatically.
            myHttpWebRequest.MaximumAutomaticRedirections = 1;
            myHttpWebRequest.AllowAutoRedirect = true;
            //发送请求
            Stream newStream = myHttpWebRequest.GetRequestStream();
            newStream.Write(postBytes, 0, postBytes.Length);
            newStream.Close();
            //获得接口返回值
            HttpWebResponse res = (HttpWebResponse)myHttpWebRequest.GetResponse();
            StreamReader sr = new StreamReader(res.GetResponseStream(), System.Text.Encoding.UTF8);
            string ret = sr.ReadToEnd();
            sr.Close();
            res.Close();
            return ret;
        }


    }

}
