// Stand-in for the API-gateway signing SDK (APIGATEWAY_SDK.Signer / HttpRequest), own code written from its caller
// (DordaVik InvokeHelper.invokeCenterServicePresCir). Sign builds the HttpWebRequest with the request's headers,
// an X-Sdk-Date timestamp header and an HMAC-SHA256 Authorization header:
//   SDK-HMAC-SHA256 Access=<Key>, SignedHeaders=<names;...>, Signature=<hex HMAC-SHA256(Secret, canonical)>
//   canonical = method \n path \n query \n name:value\n... \n names;... \n hex SHA256(body)
// The caller sets the content type and writes the body itself after Sign, so Sign leaves the request stream alone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace APIGATEWAY_SDK
{
    /// <summary>
    /// 待签名的请求
    /// </summary>
    public class HttpRequest
    {
        public string method;
        public Uri url;
        public Dictionary<string, string> headers = new Dictionary<string, string>();
        public string body = "";

        public HttpRequest(string method, Uri url)
        {
            this.method = method;
            this.url = url;
        }
    }

    /// <summary>
    /// API网关签名
    /// </summary>
    public class Signer
    {
        public string Key { get; set; }
        public string Secret { get; set; }

        /// <summary>
        /// 签名并生成HttpWebRequest
        /// </summary>
        public HttpWebRequest Sign(HttpRequest r)
        {
            SortedDictionary<string, string> signed = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, string> h in r.headers) signed[h.Key.ToLowerInvariant()] = h.Value.Trim();
            signed["x-sdk-date"] = DateTime.UtcNow.ToString("yyyyMMdd'T'HHmmss'Z'");
            string names = string.Join(";", signed.Keys);
            string canonical = r.method + "\n" + r.url.AbsolutePath + "\n" + r.url.Query.TrimStart('?') + "\n"
                + string.Concat(signed.Select(h => h.Key + ":" + h.Value + "\n")) + "\n" + names + "\n"
                + Hex(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(r.body ?? "")));
            string signature = Hex(new HMACSHA256(Encoding.UTF8.GetBytes(Secret ?? "")).ComputeHash(Encoding.UTF8.GetBytes(canonical)));

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(r.url);
            req.Method = r.method;
            foreach (KeyValuePair<string, string> h in r.headers) req.Headers[h.Key] = h.Value;
            req.Headers["X-Sdk-Date"] = signed["x-sdk-date"];
            req.Headers["Authorization"] = "SDK-HMAC-SHA256 Access=" + Key + ", SignedHeaders=" + names + ", Signature=" + signature;
            return req;
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }
    }
}
