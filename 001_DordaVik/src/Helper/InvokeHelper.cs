/*
 * Sends every outbound request the client makes and turns each reply or failure into a JObject.
 * The routes are a COM component called by late binding, JSON POSTs to the HIS and insurance
 * services, signed prescription-circulation requests, mobile-pay calls whose replies are decrypted
 * and signature-checked, inventory and code-lookup endpoints, and a file download. Most public
 * methods share one shape: pick an endpoint and store it in Global.curEvt.URL or the serviceURL
 * field, call a private transport method that reads that shared value, fill missing
 * infcode/err_msg keys on failure, and log in a finally block. The transport always uses whatever
 * URL was stored last, so setting the URL and sending must stay back to back. Center calls finish
 * with saveCenterLog, which posts a second request through invokeInsuService.
 */
namespace DordaVik.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Windows.Forms;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using DordaVik.Common;
    using DordaVik.Variables;

    /// <summary>
    /// InvokeInsu
    /// </summary>
    internal class InvokeHelper
    {
        #region Iris服务调用
        /// <summary>
        /// HIS服务地址
        /// </summary>
        private string serviceURL;

        /// <summary>
        /// Authorization
        /// </summary>
        private string authorization;

        /// <summary>
        /// COM对象
        /// </summary>
        private Type YinHaiComType;

        /// <summary>
        /// COM实例
        /// </summary>
        private object YinHaiComInstance;

        /// <summary>
        /// COM组件ProgID
        /// </summary>
        private string progID = "yinhai.yh_hb_sctr";

        /// <summary>
        /// 通过COM调用中心服务
        /// </summary>
        /// <param name="infno">功能号</param>
        /// <param name="input">入参</param>
        /// <param name="output">出参</param>
        /// <returns>返回值</returns>
        public int yh_hb_call(string infno, string input, out string output)
        {
            // 通过链接COM 进行服务请求
            try
            {
                // A new COM instance is created from the ProgID on every call and released in the
                // finally block below, so no instance outlives one call. If the ProgID cannot be
                // instantiated, CreateObject throws and the outer catch returns -1 with the
                // exception message as output.
                object obj = Microsoft.VisualBasic.Interaction.CreateObject(progID);
                // The runtime wrapper type lets InvokeMember below dispatch the call by method
                // name, without a compile-time reference to the component.
                Type type = obj.GetType();
                if (type != null)
                {
                    try
                    {
                        if (obj != null)
                        {
                            Global.writeLog("实例创建成功,准备调用yh_hb_call服务");
                        }
                        else
                        {
                            output = "实例不存在！";
                            Global.writeLog("实例不存在");
                            return -1;
                        }

                        Global.writeLog("开始调用入参" + input);
                        // The third slot starts empty and is the component's output parameter;
                        // after the call the component's result is read from objArgs[2].
                        object[] objArgs = new object[] { infno, input, string.Empty };
                        // A ParameterModifier sized to the three arguments, with index 2 set true,
                        // marks only the third argument as by-reference. This is what makes the
                        // COM method's write-back land in objArgs[2]; without it the output would
                        // stay empty.
                        ParameterModifier[] pm = new ParameterModifier[1];
                        pm[0] = new ParameterModifier(3);
                        pm[0][2] = true;

                        // The method's own return value is discarded. Success is decided only by
                        // the absence of an exception, so any call that does not throw returns 0
                        // from this method.
                        type.InvokeMember("yh_hb_call", BindingFlags.InvokeMethod, null, obj, objArgs, pm, null, null);
                        // If the component leaves the output slot null, ToString throws here and
                        // the outer catch turns that into -1 with the exception text.
                        output = objArgs[2].ToString();
                        Global.writeLog("Com输出：" + output);
                        return 0;
                    }
                    finally
                    {
                        // Runs on both the success and the early-return paths. ReleaseComObject
                        // drops the runtime wrapper's reference, and the forced collection frees
                        // the component's object now rather than whenever the finalizer runs.
                        if (obj != null && Marshal.IsComObject(obj))
                        {
                            Marshal.ReleaseComObject(obj);
                        }

                        GC.Collect();
                    }
                }
                else
                {
                    output = "COM加载失败！";
                    Global.writeLog("COM加载失败！");
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // Every failure, from creation through the call and the output read, ends here.
                // The message becomes the output text and the return code is -1. An error entry is
                // also written to the Windows Application event log.
                output = ex.Message;
                Global.writeLog("COM加载失败！" + output);
                EventLog.WriteEntry("Application", "Error occurred: " + ex.Message, EventLogEntryType.Error);
                return -1;
            }
        }

        /// <summary>
        /// 调用IRIS post 请求服务
        /// </summary>
        /// <param name="data">入参</param>
        /// <param name="serviceDesc">服务描述</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeIrisService(string data, string serviceDesc)
        {
            // Sends to this.serviceURL with this.authorization. Both fields are set by
            // invokeHISService or invokeInsuService just before this call, so calling this method
            // first would use whatever the previous caller left there.
            string resultStr = string.Empty;

            JObject job = new JObject();
            try
            {
                // This setting is process-wide. Every HttpWebRequest made afterwards, including
                // the center calls in this class, negotiates with the listed protocol set.
                ServicePointManager.SecurityProtocol =
                    SecurityProtocolType.Ssl3
                    | SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11
                    | SecurityProtocolType.Tls12;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.serviceURL);

                // ContentLength must be the byte count of the UTF-8 encoding, not the character
                // count. For example, a body of two Chinese characters is 6 bytes, not 2.
                byte[] bpostData = Encoding.GetEncoding("UTF-8").GetBytes(data);
                request.Method = "POST";
                request.ContentLength = bpostData.Length;
                request.ContentType = "application/json";
                request.Headers.Add("Authorization", this.authorization);
                // At most one redirect is followed automatically; a longer chain makes GetResponse
                // throw and lands in the catch.
                request.MaximumAutomaticRedirections = 1;
                request.AllowAutoRedirect = true;

                // The request body is written and the stream closed before GetResponse, which
                // marks the body as complete.
                Stream outData = request.GetRequestStream();
                outData.Write(bpostData, 0, bpostData.Length);
                outData.Close();

                // 获取Response
                HttpWebResponse httpWebResponse = (HttpWebResponse)request.GetResponse();
                // The whole reply is read as UTF-8 and must be a JSON object. A non-JSON or array
                // body makes Parse throw, and the catch reports it.
                StreamReader responseStream = new StreamReader(httpWebResponse.GetResponseStream(), Encoding.UTF8);
                resultStr = responseStream.ReadToEnd();
                responseStream.Close();
                httpWebResponse.Close();
                job = JObject.Parse(resultStr);
                return job;
            }
            catch (System.Exception ex)
            {
                // Network errors, non-success HTTP statuses (GetResponse throws WebException for
                // them) and parse errors all become the same exception JSON, with code -1 and the
                // caller's service description.
                job = JsonHelper.setExceptionJson(-1, serviceDesc, ex.Message);
                resultStr = JsonConvert.SerializeObject(job);
                return job;
            }
        }

        /// <summary>
        /// 调用HIS服务
        /// </summary>
        /// <param name="data">入参</param>
        /// <param name="serviceDesc">服务描述</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeHISService(string data, string serviceDesc)
        {
            // The job starts empty so that the finally block always has an object to log, even if
            // something before the call throws.
            JObject job = new JObject();

            try
            {
                // The endpoint is the configured ip and url joined by a slash; for example ip "A"
                // and url "B" give "A/B". Storing it in the field is what routes
                // invokeIrisService, and the finally log also reads it.
                this.serviceURL = string.Format("{0}/{1}", Global.hisConfig.ip, Global.hisConfig.url);
                this.authorization = Global.hisConfig.authorization;
                job = this.invokeIrisService(data, serviceDesc);
                return job;
            }
            catch (Exception ex)
            {
                job = JsonHelper.setExceptionJson(-1, serviceDesc, ex.Message);
                return job;
            }
            finally
            {
                // Runs on both the success and the catch path, so each HIS call is logged once
                // with its description, URL, compressed input and the final job.
                Global.writeLog_Iris(serviceDesc + "(" + this.serviceURL + ")", JsonHelper.Compress(data), JsonHelper.Compress(job));
            }
        }

        /// <summary>
        /// 调用医保服务
        /// </summary>
        /// <param name="data">入参</param>
        /// <param name="serviceDesc">服务描述</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeInsuService(string data, string serviceDesc)
        {
            // resultStr carries the serialized reply into the finally log; it stays empty only if
            // serialization itself never ran.
            string resultStr = string.Empty;
            JObject job = new JObject();

            try
            {
                // Same flow as invokeHISService, but with insuConfig. saveCenterLog sends its
                // database log through this method, and this method does not call saveCenterLog,
                // so logging does not recurse.
                this.serviceURL = string.Format("{0}/{1}", Global.insuConfig.ip, Global.insuConfig.url);
                this.authorization = Global.insuConfig.authorization;
                job = this.invokeIrisService(data, serviceDesc);
                resultStr = JsonConvert.SerializeObject(job);
                return job;
            }
            catch (Exception ex)
            {
                job = JsonHelper.setExceptionJson(-1, serviceDesc, ex.Message);
                resultStr = JsonConvert.SerializeObject(job);
                return job;
            }
            finally
            {
                // The logged output is the JSON serialization of the job from the try or the catch
                // path, not the compressed form used by invokeHISService.
                Global.writeLog_Iris(serviceDesc + "(" + this.serviceURL + ")", JsonHelper.Compress(data), resultStr);
            }
        }
        #endregion
        #region 处方流转平台服务调用
        /// <summary>
        /// 调用中心接口
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterServicePresCir(string funNO, string data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;

            try
            {
                // Function numbers 7101 to 7109 each map to a fixed path under presCenterURL. Any
                // other number falls back to centerURL. The private overload reads the result from
                // Global.curEvt.URL.
                if (funNO == "7101")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/uploadChk";
                }
                else if (funNO == "7102")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/rxFixmedinsSign";
                }
                else if (funNO == "7103")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/rxFileUpld";
                }
                else if (funNO == "7104")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/rxUndo";
                }
                else if (funNO == "7105")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/hospRxDetlQuery";
                }
                else if (funNO == "7106")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/rxChkInfoQuery";
                }
                else if (funNO == "7107")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/rxSetlInfoQuery";
                }
                else if (funNO == "7108")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/rxChkInfoCallback";
                }
                else if (funNO == "7109")
                {
                    Global.curEvt.URL = Global.inf.presCenterURL + "/fixmedins/rxSetlInfoCallback";
                }
                else
                {
                    Global.curEvt.URL = Global.inf.centerURL;
                }

                // Overload resolution by argument count picks the private one-argument method that
                // signs and sends the request.
                job = this.invokeCenterServicePresCir(data);
                resultStr = JsonHelper.Compress(job);
                return job;
            }
            catch (Exception ex)
            {
                // Only keys that are still missing are filled, so an infcode or err_msg already
                // set by the transport survives an exception raised afterwards.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", -1);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", "invokeCenterServicePresCir(3):" + ex.Message);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // This route logs through writeLog only and never calls saveCenterLog, so
                // prescription-circulation calls are not saved to the database log.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), job.ToString());
            }
        }

        /// <summary>
        /// 调用中心接口
        /// </summary>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        private JObject invokeCenterServicePresCir(string data)
        {
            // Used only to hold the error text in the failure branches; the parsed reply is
            // returned through job.
            string returnData = string.Empty;
            JObject job = new JObject();
            try
            {
                // The signer takes its key and secret from Global.inf. The charset header and the
                // body are set on the request description before Sign is called, so they are part
                // of what Sign receives when it builds the HttpWebRequest.
                APIGATEWAY_SDK.Signer signer = new APIGATEWAY_SDK.Signer();
                signer.Key = Global.inf.privateKey;
                signer.Secret = Global.inf.Secret;

                APIGATEWAY_SDK.HttpRequest request = new APIGATEWAY_SDK.HttpRequest("POST", new Uri(Global.curEvt.URL));
                request.headers.Add("charset", "UTF-8");
                request.body = data;

                HttpWebRequest req = signer.Sign(request);
                // Content type and a 50,000 ms (50 s) timeout are applied to the request that Sign
                // returned, after signing.
                req.ContentType = "application/json;charset=utf8";
                req.Timeout = 50000;
                try
                {
                    // StreamWriter buffers its text, so Flush is what pushes the body into the
                    // request stream before GetResponse sends it.
                    StreamWriter streamWriter = new StreamWriter(req.GetRequestStream());
                    streamWriter.Write(request.body);
                    streamWriter.Flush();

                    HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                    StreamReader sr = new StreamReader(res.GetResponseStream());
                    returnData = sr.ReadToEnd();
                    sr.Close();
                    // A reply that is not a JSON object throws here and is reported by the outer
                    // catch with infcode -1.
                    job = JObject.Parse(returnData);
                    return job;
                }
                catch (WebException exception)
                {
                    // When the server answered with an error status, that response's body is read
                    // and returned inside a -99 exception JSON tagged (a). When there is no
                    // response at all, such as a timeout or a connection failure, only the message
                    // is returned, tagged (b).
                    HttpWebResponse response = (HttpWebResponse)exception.Response;
                    if (response != null)
                    {
                        return JsonHelper.setExceptionJson(-99, "centerServeiceInvok中获得响应流异常(a)", new StreamReader(response.GetResponseStream()).ReadToEnd() + "异常内容：" + exception.Message);
                    }
                    else
                    {
                        returnData = "异常:" + exception.Message;
                        return JsonHelper.setExceptionJson(-99, "centerServeiceInvok中获得响应流异常(b)", exception.Message);
                    }
                }
            }
            catch (Exception e1)
            {
                // Failures outside the HTTP exchange, such as an invalid URL or an error while
                // signing, return infcode -1 with the exception text.
                returnData = "调用中心服务异常" + e1.Message;
                job.Add("infcode", -1);
                job.Add("err_msg", "invokeCenterService(Exception_Last):" + e1.Message);
                return job;
            }
        }
        #endregion
        #region 移动支付调用

        /// <summary>
        /// 调用中心接口,测试人员调试
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeMPServiceCom(string funNO, string data)
        {
            // Parsing happens before the other overload's try block, so malformed input text
            // throws straight to the caller instead of becoming an error JSON.
            return this.invokeMPServiceCom(funNO, JObject.Parse(data));
        }

        /// <summary>
        /// 调用中心接口,测试人员调试
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="joInput">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeMPServiceCom(string funNO, JObject joInput)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;
            try
            {
                string apiPath = string.Empty;
                // Function numbers with no case here leave apiPath empty, so the request goes to
                // the bare base URL.
                switch (funNO)
                {
                    case "6201":
                        apiPath = "/org/local/api/hos/uldFeeInfo";
                        break;
                    case "6202":
                        apiPath = "/org/local/api/hos/pay_order";
                        break;
                    case "6203":
                        apiPath = "/org/local/api/hos/refund_Order";
                        break;
                    case "6301":
                        apiPath = "/org/local/api/hos/query_order_info";
                        break;
                    case "6401":
                        apiPath = "/org/local/api/hos/revoke_order";
                        break;

                }
                EncryptHelper encrypt = new EncryptHelper();
                // The base host depends only on the function number: 6201 gets one host and every
                // other number gets the other. The choice is written into Global.inf.mobilePayURL
                // and persists after this call.
                if (funNO == "6201")
                     Global.inf.mobilePayURL ="http://10.87.67.100:8080";        
                else
                    Global.inf.mobilePayURL = "http://10.87.67.119:8080";  
                // setMPCenterInpar builds the request envelope from the function number and the
                // input.
                string inpar=JsonHelper.setMPCenterInpar(funNO, joInput);
                // The URL is also copied into Global.inf.centerURL. invokeCenterServiceApi and
                // DownloadCenterFile read centerURL, so after this call they target this
                // mobile-pay URL until something resets it.
                Global.curEvt.URL = Global.inf.mobilePayURL + apiPath; //这个 选择全局的URL
                Global.inf.centerURL = Global.curEvt.URL;//这个复制给全局的centerURL
                string responseJson= "";
                string postJson = "";
                // In debug mode a dialog lets a tester type the reply. OK returns that text
                // parsed, without any network call; any other result falls through to the real
                // request.
                if (Global.curEvt.enabledDebug)
                {
                    Forms.CenterResult frm = new Forms.CenterResult();
                    frm.setTradeNo(funNO);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        resultStr = frm.returnData;
                        return JObject.Parse(resultStr);
                    }
                }
                try
                {
                    // Business sends inpar and fills responseJson and postJson by reference. The
                    // outcome is judged from responseJson, which must parse as a JSON object or
                    // the outer catch takes over.
                    InvokeRestCenter restCenter = new InvokeRestCenter();
                    int errorcode = restCenter.Business(inpar, ref responseJson, ref postJson);
                    job = JObject.Parse(responseJson);
                    // The reply is treated as encrypted only when both encData and signData are
                    // non-empty; otherwise it is returned as parsed.
                    string codeData = JsonHelper.getDestValue(job, "encData");
                    string signData = JsonHelper.getDestValue(job, "signData");

                    if (!string.IsNullOrEmpty(codeData) && !string.IsNullOrEmpty(signData))
                    {
                        // The envelope fields are removed first, and the decrypted payload is then
                        // placed under "data". The signature is therefore checked against the
                        // object holding the plain payload, not the encrypted fields.
                        job.Remove("encData");
                        job.Remove("signData");
                        job.Remove("data");
                        string outcodepar = encrypt.decrypt(codeData);


                        // JsonConvert.DefaultSettings is a static setting, so this lasts beyond
                        // the method: every later default DeserializeObject call reads floats as
                        // decimal. An amount such as 0.1 keeps its exact decimal value instead of
                        // becoming a double.
                        JsonConvert.DefaultSettings = () => new JsonSerializerSettings
                        {

                            FloatParseHandling = FloatParseHandling.Decimal
                        };

                        // DeserializeObject uses the decimal setting just installed, and
                        // FromObject wraps the result as a token for the "data" key.
                        job.Add("data", JToken.FromObject(JsonConvert.DeserializeObject(outcodepar)));
                        // If verification succeeds, the reply becomes the decrypted payload alone,
                        // with success set to the string "True". If it fails, the envelope with
                        // the decrypted data is returned without a success key, and only a log
                        // line records the failure.
                        if (encrypt.verify(job, signData))
                        {
                            job = JObject.Parse(outcodepar);
                            job.Add("success", "True");
                        }
                        else
                        {
                            Global.writeLog("验签失败，请核查!");
                        }
                    }
                    return job;
                }
                finally
                {
                    // Saves the exchange using the built envelope. The outer finally saves it
                    // again using the raw input, so a normal return writes two database log
                    // entries.
                    this.saveCenterLog(JsonHelper.Compress(inpar), job.ToString(), JsonHelper.Compress(inpar), job.ToString());
                }
            }
            catch (Exception ex)
            {
                // A failure in building the request, parsing or decrypting keeps any infcode or
                // err_msg already in the job and adds -1 and the message otherwise.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", -1);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", "invokeCenterService(3):" + ex.Message);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // Runs on every exit, including the debug-dialog return. On that path job is still
                // the empty object created at the start, so the logged output is empty.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", joInput.ToString(), job.ToString());
                this.saveCenterLog(joInput.ToString(), job.ToString(), joInput.ToString(), job.ToString());
            }
        }

        /// <summary>
        /// 调用移动支付服务，不加密报文 测试环境
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeMPService(string funNO, string data)
        {
            return this.invokeMPService(funNO, JObject.Parse(data));
        }

        /// <summary>
        /// 调用移动支付服务，不加密报文 测试环境
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="joInput">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeMPService(string funNO, JObject joInput)
        {
            // Same flow as invokeMPServiceCom, including the decimal setting and the two database
            // log entries; only the two base hosts chosen by function number differ.
            JObject job = new JObject();
            string resultStr = string.Empty;
            try
            {
                string apiPath = string.Empty;
                switch (funNO)
                {
                    case "6201":
                        apiPath = "/org/local/api/hos/uldFeeInfo";
                        break;
                    case "6202":
                        apiPath = "/org/local/api/hos/pay_order";
                        break;
                    case "6203":
                        apiPath = "/org/local/api/hos/refund_Order";
                        break;
                    case "6301":
                        apiPath = "/org/local/api/hos/query_order_info";
                        break;
                    case "6401":
                        apiPath = "/org/local/api/hos/revoke_order";
                        break;

                }
                EncryptHelper encrypt = new EncryptHelper();
                // As in the other overload, 6201 uses one host and every other number the second,
                // and the value persists in Global.inf.mobilePayURL.
                if (funNO == "6201")
                    Global.inf.mobilePayURL = "http://10.87.82.238:8080";
                else
                    Global.inf.mobilePayURL = "http://10.87.80.251:8080";
                string inpar = JsonHelper.setMPCenterInpar(funNO, joInput);
                Global.curEvt.URL = Global.inf.mobilePayURL + apiPath;//这个 选择全局的URL
                // Also overwrites Global.inf.centerURL, which later center and download calls
                // read.
                Global.inf.centerURL = Global.curEvt.URL;//这个复制给全局的centerURL
                string responseJson = "";
                string postJson = "";
                if (Global.curEvt.enabledDebug)
                {
                    Forms.CenterResult frm = new Forms.CenterResult();
                    frm.setTradeNo(funNO);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        resultStr = frm.returnData;
                        return JObject.Parse(resultStr);
                    }
                }
                try
                {
                    InvokeRestCenter restCenter = new InvokeRestCenter();
                    int errorcode = restCenter.Business(inpar, ref responseJson, ref postJson);
                    job = JObject.Parse(responseJson);
                    string codeData = JsonHelper.getDestValue(job, "encData");
                    string signData = JsonHelper.getDestValue(job, "signData");

                    // An unencrypted reply, without both encData and signData, is returned exactly
                    // as parsed and never gets a success key.
                    if (!string.IsNullOrEmpty(codeData) && !string.IsNullOrEmpty(signData))
                    {
                        job.Remove("encData");
                        job.Remove("signData");
                        job.Remove("data");
                        string outcodepar= encrypt.decrypt(codeData);
                      

                        JsonConvert.DefaultSettings = () => new JsonSerializerSettings
                        {
                        
                            FloatParseHandling = FloatParseHandling.Decimal
                        };

                        job.Add("data", JToken.FromObject(JsonConvert.DeserializeObject(outcodepar)));
                        // Only a verified signature replaces the reply with the plain payload; a
                        // failed check keeps the envelope and is shown only in the log.
                        if (encrypt.verify(job, signData))
                        {
                            job = JObject.Parse(outcodepar);
                            job.Add("success", "True");
                        }
                        else
                        {
                            Global.writeLog("验签失败，请核查!");
                        }
                    }
                    return job;
                }
                finally
                {
                    this.saveCenterLog(JsonHelper.Compress(inpar), job.ToString(), JsonHelper.Compress(inpar), job.ToString());
                }
            }
            catch (Exception ex)
            {
                // Keys already present in the job are kept; only missing ones get -1 and the
                // exception text.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", -1);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", "invokeCenterService(3):" + ex.Message);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // Also runs on the debug-dialog return, when job is still empty.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", joInput.ToString(), job.ToString());
                this.saveCenterLog(joInput.ToString(), job.ToString(), joInput.ToString(), job.ToString());
            }
        }
        #endregion
        #region 城市中心调用

        /// <summary>
        /// 调用中心接口
        /// </summary>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        private JObject invokeCenterService(string data)
        {
            // Posts to whatever Global.curEvt.URL holds when called, so callers set it immediately
            // beforehand.
            string returnData = string.Empty;
            JObject job = new JObject();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                request.ContentType = "application/json";
                // Every request carries an apikey header and an Accept list alongside the JSON
                // content type.
                request.Headers.Add("apikey", "<API_KEY>");
                request.Accept = "text/html, application/xhtml+xml, */*";
                // ContentLength is the UTF-8 byte count of the body, not the string length.
                byte[] bData = Encoding.UTF8.GetBytes(data);
                request.ContentLength = bData.Length;

                Stream outData = request.GetRequestStream();
                outData.Write(bData, 0, bData.Length);
                outData.Close();

                // 获取Response
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException we)
                {
                    // For error statuses and connection failures alike, only the exception message
                    // is returned under code -99; an error response's body is not read.
                    response = we.Response as HttpWebResponse;
                    return JsonHelper.setExceptionJson(-99, "centerServeiceInvok中获得响应流异常", we.Message);
                }

                // On success the whole body is read as text and must be a JSON object, or Parse
                // throws into the catch below.
                Stream responseStream = response.GetResponseStream();
                StreamReader sr = new StreamReader(responseStream);
                returnData = sr.ReadToEnd();
                sr.Close();

                job = JObject.Parse(returnData);
                return job;
            }
            catch (Exception ex)
            {
                // Any other failure, such as an invalid URL or a failed write, becomes infcode -1
                // tagged (1).
                returnData = "调用中心服务异常" + ex.Message;
                job.Add("infcode", -1);
                job.Add("err_msg", "invokeCenterService(1):" + ex.Message);
                return job;
            }
        }

        /// <summary>
        /// 调用中心接口
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterServiceApi(string funNO, JObject data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;
            try
            {
                // Always sends to Global.inf.centerURL, which the mobile-pay methods may have
                // overwritten earlier.
                Global.curEvt.URL = Global.inf.centerURL;

                // data.ToString() sends the indented JSON form of the object.
                job = this.invokeCenterService(data.ToString());
                resultStr = JsonHelper.Compress(job);

                return job;
            }
            catch (Exception ex)
            {
                // Keys already set by the transport are kept; only missing ones get -1 and the (2)
                // tag.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", -1);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", "invokeCenterService(2):" + ex.Message);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // resultStr is the compressed reply, and it is still empty if the failure happened
                // before compression, so saveCenterLog cannot parse it and writes only its own
                // error line.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), job.ToString());
                this.saveCenterLog(JsonHelper.Compress(data), resultStr, JsonHelper.Compress(data), resultStr);
            }
        }

        /// <summary>
        /// 进销存调用
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterServiceJXC(string funNO, JObject data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;

            try
            {
                // In debug mode a dialog can supply the reply; OK skips the network call, while
                // the finally block still logs.
                if (Global.curEvt.enabledDebug)
                {
                    Forms.CenterResult frm = new Forms.CenterResult();
                    frm.setTradeNo(funNO);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        resultStr = frm.returnData;
                        return JObject.Parse(resultStr);
                    }
                }

                // One endpoint is the default; the second is used only when Global.inf.interfaceDr
                // equals 43.
                Global.curEvt.URL = "http://prod.xxhgl.whsybj.cn/mrss-data/api/uts/callService";
                if (Global.inf.interfaceDr == 43)
                {
                    Global.curEvt.URL = "http://test.xxhgl.whsybj.cn/mrss-data/api/uts/callService";
                }

                Global.writeLog("市医保进销存地址" + Global.curEvt.URL);
                // setCenterInparInventory wraps the data into the request envelope. The private
                // overload posts it, unwraps "body" and decrypts the result.
                job = this.invokeCenterServiceJXC(JsonHelper.setCenterInparInventory(data));
                Global.writeLog("返回解密后" + job.ToString());
                resultStr = JsonHelper.Compress(job);
                return job;
            }
            catch (Exception)
            {
                // On failure, any missing infcode and err_msg are copied from the reply's own code
                // and message keys instead of being set to -1.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", job["code"]);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", job["message"]);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // Logs and saves with the original data rather than the built envelope.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), job.ToString());
                this.saveCenterLog(JsonHelper.Compress(data), job.ToString(), JsonHelper.Compress(data), job.ToString());
            }
        }

        /// <summary>
        /// 进销存调用(2)
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterServiceJXC2(string funNO, JObject data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;

            try
            {
                // The same debug shortcut as invokeCenterServiceJXC: OK returns the typed reply
                // without a network call.
                if (Global.curEvt.enabledDebug)
                {
                    Forms.CenterResult frm = new Forms.CenterResult();
                    frm.setTradeNo(funNO);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        resultStr = frm.returnData;
                        return JObject.Parse(resultStr);
                    }
                }
  
                // Unlike invokeCenterServiceJXC, the endpoint is fixed here and does not depend on
                // interfaceDr.
                Global.curEvt.URL = "http://prod.xxhgl.whsybj.cn/mrss-data/api/uts/callService";
                 
                Global.writeLog("市医保进销存地址" + Global.curEvt.URL);
                job = this.invokeCenterServiceJXC(JsonHelper.setCenterInparInventory(data));
                Global.writeLog("返回解密后" + job.ToString());
                resultStr = JsonHelper.Compress(job);
                return job;
            }
            catch (Exception)
            {
                // Missing infcode and err_msg are taken from the reply's code and message keys.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", job["code"]);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", job["message"]);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), job.ToString());
                this.saveCenterLog(JsonHelper.Compress(data), job.ToString(), JsonHelper.Compress(data), job.ToString());
            }
        }

        /// <summary>
        /// 调用中心接口
        /// </summary>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        private JObject invokeCenterServiceJXC(string data)
        {
            string returnData = string.Empty;
            JObject job = new JObject();
            try
            {
                // Logs the outgoing data and the target URL before sending.
                Global.writeLog(string.Format("调用中心{0}接口入参:{1}", data, Global.curEvt.URL));

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                // The charset is stated in the content type, and the body is encoded as UTF-8
                // bytes to match it.
                request.ContentType = "application/json;charset=UTF-8";
                byte[] bData = Encoding.UTF8.GetBytes(data);
                request.ContentLength = bData.Length;

                Stream outData = request.GetRequestStream();
                outData.Write(bData, 0, bData.Length);
                outData.Close();

                // 获取Response
                HttpWebResponse response = null;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException we)
                {
                    // The error response's body is read as UTF-8 and returned under -99. When
                    // there is no response at all, res is null, and the resulting exception is
                    // reported by the outer catch as infcode -1.
                    HttpWebResponse res = (HttpWebResponse)we.Response;
                    Stream st = res.GetResponseStream();
                    StreamReader sr = new StreamReader(st, Encoding.UTF8);
                    string out_json = sr.ReadToEnd();

                    return JsonHelper.setExceptionJson(-99, "获得响应流异常", out_json);
                }

                // getResponseData reads the body and closes both the reader and the response.
                returnData = this.getResponseData(response);
                job = JObject.Parse(returnData);
                // The reply's "body" object, when present, replaces the whole reply. If it is not
                // an object, the cast throws into the catch.
                if (job.ContainsKey("body"))
                {
                    job = (JObject)job.GetValue("body");
                }

                Global.writeLog("返回解密前" + job.ToString());

                // insDecryptInventory turns the unwrapped object into plain JSON text, which is
                // parsed into the returned object.
                return JObject.Parse(JsonHelper.insDecryptInventory(job));
            }
            catch (Exception ex)
            {
                returnData = "调用中心服务异常" + ex.Message;
                job.Add("infcode", -1);
                job.Add("err_msg", "invokeCenterService(1):" + ex.Message);
                return job;
            }
        }

        /// <summary>
        /// 替代码
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterServiceFZJK(string funNO, JObject data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;

            try
            {
                // In debug mode a dialog can supply the reply and skip the network call.
                if (Global.curEvt.enabledDebug)
                {
                    Forms.CenterResult frm = new Forms.CenterResult();
                    frm.setTradeNo(funNO);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        resultStr = frm.returnData;
                        return JObject.Parse(resultStr);
                    }
                }

                // Only I2001 and I2002 set an endpoint. Any other number leaves Global.curEvt.URL
                // at whatever the previous call stored.
                if (funNO == "I2001")
                {
                    Global.curEvt.URL = "http://ymtng.whsybj.cn/api/wuhan/queryMedicallnfoe";
                }
                else if (funNO == "I2002")
                {
                    Global.curEvt.URL = "http://ymtng.whsybj.cn/api/wuhan/queryCodeRelation";
                }
          
                // The data is sent as plain JSON, with no envelope and no decryption of the reply.
                job = this.invokeCenterServiceFZJK(data.ToString());
                Global.writeLog("返回解密后" + job.ToString());
                resultStr = JsonHelper.Compress(job);
                return job;
            }
            catch (Exception)
            {
                // Missing infcode and err_msg are taken from the reply's code and message keys.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", job["code"]);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", job["message"]);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // Both the log and the database save use the original data and the final job.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), job.ToString());
                this.saveCenterLog(JsonHelper.Compress(data), job.ToString(), JsonHelper.Compress(data), job.ToString());
            }
        }

        /// <summary>
        /// 替代码
        /// </summary>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        private JObject invokeCenterServiceFZJK(string data)
        {
            string returnData = string.Empty;
            JObject job = new JObject();
            try
            {
                // Logs the outgoing data and the target URL before sending.
                Global.writeLog(string.Format("调用中心{0}接口入参:{1}", data, Global.curEvt.URL));

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                request.ContentType = "application/json;charset=UTF-8";
                byte[] bData = Encoding.UTF8.GetBytes(data);
                request.ContentLength = bData.Length;

                // The body is written and the stream closed before GetResponse sends the request.
                Stream outData = request.GetRequestStream();
                outData.Write(bData, 0, bData.Length);
                outData.Close();

                // 获取Response
                HttpWebResponse response = null;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException we)
                {
                    // With an error response, its UTF-8 body is returned under -99. Without one,
                    // res is null, and the outer catch reports infcode -1.
                    HttpWebResponse res = (HttpWebResponse)we.Response;
                    Stream st = res.GetResponseStream();
                    StreamReader sr = new StreamReader(st, Encoding.UTF8);
                    string out_json = sr.ReadToEnd();

                    return JsonHelper.setExceptionJson(-99, "获得响应流异常", out_json);
                }

                returnData = this.getResponseData(response);
                // The body must parse as a JSON object; the catch handles anything else.
                job = JObject.Parse(returnData);
                // When the reply wraps its content in "body", that inner object is returned;
                // otherwise the whole reply is returned.
                if (job.ContainsKey("body"))
                {
                    job = (JObject)job.GetValue("body");
                }

                return job;
            }
            catch (Exception ex)
            {
                returnData = "调用中心服务异常" + ex.Message;
                job.Add("infcode", -1);
                job.Add("err_msg", "invokeCenterService(1):" + ex.Message);
                return job;
            }
        }

        /// <summary>
        /// 得到响应信息
        /// </summary>
        /// <param name="response">响应流</param>
        /// <returns>响应信息</returns>
        private string getResponseData(HttpWebResponse response)
        {
            string resultStr = string.Empty;
            // A null response returns the empty initial value without touching any stream.
            if (response != null)
            {
                // The body is read with the reader's default encoding.
                Stream responseStream = response.GetResponseStream();
                StreamReader sr = new StreamReader(responseStream);
                resultStr = sr.ReadToEnd();
                // Closing the reader and the response releases the connection after the body is
                // read.
                sr.Close();
                response.Close();
            }

            return resultStr;
        }

        /// <summary>
        /// 调用中心接口
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterServiceApi(string funNO, string data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;
            try
            {
                // Same as the JObject overload, but the data is sent exactly as given, with no
                // re-serialization.
                Global.curEvt.URL = Global.inf.centerURL;

                job = this.invokeCenterService(data);
                resultStr = JsonHelper.Compress(job);

                return job;
            }
            catch (Exception ex)
            {
                // Keys already set by the transport are kept; only missing ones get -1 and the (3)
                // tag.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", -1);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", "invokeCenterService(3):" + ex.Message);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // resultStr is still empty if the failure happened before compression, and then
                // saveCenterLog only records its own error.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), resultStr);
                this.saveCenterLog(JsonHelper.Compress(data), resultStr, JsonHelper.Compress(data), resultStr);
            }
        }

        /// <summary>
        /// 交易中心-省接口调用
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterService(string funNO, JObject data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;

            try
            {
                // Uses the COM route. The logged URL is only whatever Global.curEvt.URL last held,
                // because the COM call does not use it.
                int result = this.yh_hb_call(funNO, data.ToString(), out resultStr);

                // Return code 0 means the output is the component's JSON reply. Any other code
                // means the output holds the error text, which becomes err_msg under infcode -1.
                if (result == 0)
                {
                    job = JObject.Parse(resultStr);
                }
                else
                {
                    job.Add("infcode", -1);
                    job.Add("err_msg", resultStr);

                    resultStr = JsonHelper.Compress(job);
                }

                return job;
            }
            catch (Exception ex)
            {
                // Covers exceptions from the call or from parsing the output; keys already present
                // are kept.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", -1);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", "invokeCenterService(COM):" + ex.Message);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // The logged and saved output is the raw COM reply on success, or the compressed
                // error object on failure.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), resultStr);
                this.saveCenterLog(JsonHelper.Compress(data), resultStr, JsonHelper.Compress(data), resultStr);
            }
        }

        /// <summary>
        /// 交易中心-省接口调用
        /// </summary>
        /// <param name="trade">交易枚举类型</param>
        /// <param name="joInput">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterService(TradeEnum trade, JObject joInput)
        {
            // GetCode supplies the function number, and setCenterInpar wraps the input into the
            // envelope passed to the JObject overload.
            string funNO = trade.GetCode();
            return this.invokeCenterService(funNO, JsonHelper.setCenterInpar(funNO, joInput));
        }

        /// <summary>
        /// 调用中心接口
        /// </summary>
        /// <param name="funNO">功能号</param>
        /// <param name="data">入参</param>
        /// <returns>接口输出Josn</returns>
        public JObject invokeCenterService(string funNO, string data)
        {
            JObject job = new JObject();
            string resultStr = string.Empty;

            try
            {
                // Writes a marker log entry before the COM call, separate from the full entry in
                // the finally block.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", "哈哈", "哈哈哈");

                // For YH03 the return code and output are read but not used for the result.
                int result = this.yh_hb_call(funNO, data, out resultStr);

                // Every number except YH03 is parsed as the component's JSON reply on code 0, or
                // turned into infcode -1 with the error text.
                if (funNO != "YH03")
                {
                    if (result == 0)
                    {
                        job = JObject.Parse(resultStr);
                    }
                    else
                    {
                        job.Add("infcode", -1);
                        job.Add("err_msg", resultStr);

                        resultStr = JsonHelper.Compress(job);
                    }
                }
                else
                {
                    // YH03 always reports infcode 0 and an empty err_msg. For example, a COM
                    // failure that returned -1 still yields {"infcode":0,"err_msg":""}.
                    job.Add("infcode", 0);
                    job.Add("err_msg", string.Empty);

                    resultStr = JsonHelper.Compress(job);
                }

                return job;
            }
            catch (Exception ex)
            {
                // An exception from the call or from parsing keeps existing keys and fills missing
                // ones with -1 and the COM tag.
                if (job["infcode"] == null)
                {
                    job.Add("infcode", -1);
                }

                if (job["err_msg"] == null)
                {
                    job.Add("err_msg", "invokeCenterService(COM):" + ex.Message);
                }

                resultStr = JsonHelper.Compress(job);
                return job;
            }
            finally
            {
                // Logs and saves the raw input and the final output text.
                Global.writeLog(funNO + "(" + Global.curEvt.URL + ")", JsonHelper.Compress(data), resultStr);
                this.saveCenterLog(JsonHelper.Compress(data), resultStr, JsonHelper.Compress(data), resultStr);
            }
        }

        /// <summary>
        /// hb文件下载接口
        /// </summary>
        /// <param name="data">入参</param>
        /// <returns>记录数</returns> 
        public string HBDownloadCenterFile(string data)
        {
            return "0";
        }

        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="data">入参</param>
        /// <returns>返回值</returns>
        public JObject DownloadCenterFile(string data)
        {
            // errorCode stays 0 on success and becomes -100 on any failure.
            string errorDesc = string.Empty;
            int errorCode = 0;
            string resultStr = string.Empty;
            FileStream fs = null;
            HttpWebResponse response = null;
            try
            {
                JObject joData = JObject.Parse(data);
                // The name is read from input.fsDownloadIn.filename. If any level of that path is
                // missing, the access throws and the failure result is returned.
                string filename = (string)joData["input"]["fsDownloadIn"]["filename"];

                // The target is the Download folder under Global.curEvt.path, joined with the
                // requested file name.
                string serverPath = Global.curEvt.path + "\\Download\\" + filename;
                // The root gets exactly one trailing separator, so the prefix test below cannot
                // match a sibling folder. For example, a folder named "Download2" does not start
                // with "Download\".
                string downloadRoot = Path.GetFullPath(Global.curEvt.path + "\\Download").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Names that resolve outside the Download root are rejected before anything
                // touches the disk. For example, "..\a.txt" resolves to the parent folder and
                // fails this check.
                if (!Path.GetFullPath(serverPath).StartsWith(downloadRoot, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("文件名无效:" + filename);
                }

                // Creates the Download folder the first time it is needed.
                if (!Directory.Exists(Global.curEvt.path + "\\Download"))
                {
                    DirectoryInfo directoryInfo = Directory.CreateDirectory(Global.curEvt.path + "\\Download");
                }

                // An earlier file with the same name is deleted first, so opening in Append mode
                // below starts from an empty file.
                if (File.Exists(serverPath))
                {
                    File.Delete(serverPath);
                }

                // The stream is opened before the request is sent, so a failure while connecting
                // can leave an empty file behind.
                fs = new FileStream(serverPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);

                // Downloads always go to Global.inf.centerURL, which the mobile-pay methods may
                // have changed.
                Global.curEvt.URL = Global.inf.centerURL;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Global.curEvt.URL);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Headers.Add("apikey", "<API_KEY>");
                request.Accept = "text/html, application/xhtml+xml, */*";
                byte[] bData = Encoding.UTF8.GetBytes(data);
                request.ContentLength = bData.Length;
                Stream outData;
                // A failure to open the request stream is rethrown with a fixed connection-failure
                // message, and the outer catch returns that message with -100.
                try
                {
                    outData = request.GetRequestStream();
                }
                catch (Exception)
                {
                    outData = null;
                    errorCode = -100;
                    errorDesc = "连接服务器失败!";
                    throw new Exception(errorDesc);
                }

                // The JSON request is written in full and the stream closed before the response is
                // requested.
                outData.Write(bData, 0, bData.Length);
                outData.Close();

                response = request.GetResponse() as HttpWebResponse;
                Stream responseStream = response.GetResponseStream();
                // Copies the response in 1,024-byte chunks; the loop ends when Read returns 0 at
                // end of stream.
                byte[] buffer = new byte[1024];
                int totalSize = 0;
                int downloadSize = responseStream.Read(buffer, 0, buffer.Length);
                while (downloadSize > 0)
                {
                    totalSize += downloadSize;

                    // Each chunk is written raw, whatever its content, so an error text sent with
                    // a success status is saved as the file.
                    fs.Write(buffer, 0, downloadSize);
                    downloadSize = responseStream.Read(buffer, 0, buffer.Length);
                }

                fs.Close();
                responseStream.Close();

                // The success result carries errorCode 0, an empty errorMessage and the saved
                // file's full path.
                dynamic res = new JObject();
                res.errorCode = errorCode;
                res.errorMessage = errorDesc;
                res.filePath = serverPath;
                resultStr = res.ToString();
                return res;
            }
            catch (Exception ex)
            {
                // Every failure returns -100 with the exception message and no filePath. A partly
                // written file can remain on disk.
                errorCode = -100;
                errorDesc = ex.Message;
                dynamic res = new JObject();
                res.errorCode = errorCode;
                res.errorMessage = errorDesc;
                resultStr = res.ToString();
                return res;
            }
            finally
            {
                // Closes the file and the response on every path, including after the early closes
                // on success; the log records the request and the result text.
                fs?.Close();
                response?.Close();
                Global.writeLog("DownloadCenterFile(" + Global.curEvt.URL + ")", data, resultStr);
            }
        }

        /// <summary>
        /// 保存日志到数据库
        /// </summary>
        /// <param name="inParam">inparam</param>
        /// <param name="outParam">outparam</param>
        /// <param name="inParamPlain">inParamPlain</param>
        /// <param name="outParamPlain">outParamPlain</param>
        private void saveCenterLog(string inParam, string outParam, string inParamPlain, string outParamPlain)
        {
            // resultStr keeps the outcome of the save for this method only; nothing is returned to
            // the caller.
            dynamic jo = new JObject();
            string resultStr = string.Empty;
            try
            {
                // Each of the four strings must parse as a JSON object. If any one fails to parse,
                // for example an empty result from a failed call, the whole entry is skipped and
                // only the catch's log line is written.
                JObject inParamJson = new JObject(JObject.Parse(inParam));
                JObject outParamJson = new JObject(JObject.Parse(outParam));
                JObject inParamPlainJson = new JObject(JObject.Parse(inParamPlain));
                JObject outParamPlainJson = new JObject(JObject.Parse(outParamPlain));
                JArray ja = new JArray();
                JObject param = new JObject();
                param.Add("inParam", JObject.FromObject(inParamJson));
                param.Add("outParam", JObject.FromObject(outParamJson));
                param.Add("inParamPlain", JObject.FromObject(inParamPlainJson));
                param.Add("outParamPlain", JObject.FromObject(outParamPlainJson));
                // The entry is tagged with the hospital, interface, current user and patient
                // psn_no taken from the globals at the time of the call.
                param.Add("HospitalDr", Global.inf.hospitalDr);
                param.Add("InterfaceDr", Global.inf.interfaceDr);
                param.Add("updateUserID", Global.user.ID);
                param.Add("psn_no", Global.pat.psn_no);
                ja.Add(param);

                // The request is a code plus a params array with one entry, sent through
                // invokeInsuService, which logs the save but does not save again.
                jo.code = "09010021";
                jo.Add("params", ja);
                resultStr = this.invokeInsuService(jo.ToString(), "保存日志到数据库").ToString();
            }
            catch (Exception ex)
            {
                // Save failures are logged only and never reach the caller, so a failed database
                // log does not change the reply of the call being logged.
                resultStr = JsonHelper.setExceptionJson(-100, "保存日志异常", ex.Message).ToString();
                Global.writeLog_Iris("保存日志异常:" + resultStr.ToString());
            }
        }
        #endregion
    }
}
