/*
 * Builds and parses the JSON envelopes exchanged with Iris and with a central service. The
 * setIrisInpar overloads wrap a call code and parameters together with the current session held in
 * Global.curEvt, and setIrisReturnValue builds the errorCode/errorMessage/result reply. The parse
 * methods each read a different set of key names from a reply and reduce it to an integer code
 * plus a message through an out parameter, returning -1 when parsing throws. setMPCenterInpar
 * turns the input into text and passes it to EncryptHelper for encryption.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using SM2Crypto.Lib;
using System;

namespace DordaVik.Helper
{
    partial class JsonHelper
    {
        /// <summary>
        /// Createtime:2021/06/17   
        /// Description:向Iris传入的param部分：
        /// 
        /// "code":"",
        ///"params":[],中JObject joParam入参为除session和interfaceDr  hospitalDr外的必传参数
        ///"session":{}
        /// </summary>
        /// <param name="code"></param>
        /// <param name="joParam"></param>
        /// <returns></returns>
        public static JObject setIrisInpar(string code, JObject joParam)
        {

            try
            {
                // Declaring the JObject as dynamic lets assignments such as jo.code create JSON
                // properties by name.
                dynamic jo = new JObject();
                jo.code = code;
                JArray paramArray = new JArray();
                paramArray.Add(joParam);
                // params always ends up as an array holding the single joParam object, so the
                // callee reads the arguments from element zero.
                jo.Add("params",JArray.FromObject(paramArray));
                jo.Add("session", Global.curEvt.jaSession);
                return jo;
            }
            catch (Exception ex)
            {
                // Failures are returned as an error JObject from setExceptionJson rather than
                // thrown, so callers always receive a JObject.
                return setExceptionJson(-1, "setIrisInpar:", ex.Message);
            }
        }
        /// <summary>
        /// Createtime:2021/06/17 
        /// Description:向Iris传入的param部分：(包含gettoken入参时调用)
        /// 
        ///  "code":"",
        ///"params":[],中JArray jaParams入参为除session和interfaceDr  hospitalDr外的必传参数
         ///"session":{}
       
        /// Description:为向IRIS传入的session部分，interfaceDr 和 hospitalDr可选传。若传会以传入的值为准
        /// </summary>
        /// <param name="code"></param>
        /// <param name="jaParams"></param>
        /// <returns></returns>
        public static JObject setIrisInpar(string code, JArray jaParams)
        {

            try
            {
                dynamic jo = new JObject();
                // jo was created just above and is still empty, so both checks succeed and
                // interfaceDr and hospitalDr are always taken from Global.inf.
                if (!jo.ContainsKey("interfaceDr"))
                {
                    jo.Add("interfaceDr", Global.inf.interfaceDr);
                }
                if (!jo.ContainsKey("hospitalDr"))
                {
                    jo.Add("hospitalDr", Global.inf.hospitalDr);
                }
                jo.code = code;
                // Unlike the JObject overload, the caller's array is added as it is, without being
                // wrapped in a new one.
                jo.Add("params", jaParams);
                jo.Add("session", Global.curEvt.jaSession);
                return jo;
            }
            catch (Exception ex)
            {
                return setExceptionJson(-1, "setIrisInpar:", ex.Message);
            }
        }

        /// <summary>
        /// 解析与中心对接时，返回参数中的错误代码，错误内容
        /// </summary>
        /// <param name="joRtn">json返回参数</param>
        /// <param name="errorMsg">错误信息</param>
        /// <returns>错误代码</returns>
        public static int parseCenterRtnValue(JObject joRtn, out string errorMsg)
        {
            try
            {
                string errcode = getDestValue(joRtn, "errcode");
                string errorCode = getDestValue(joRtn, "errorCode");
                // The order of checks matters: a non-empty errcode wins and gives -1 with errmsg,
                // then errorCode gives -2 with errorMessage, and only otherwise is infcode used as
                // the result.
                if (errcode != "")
                {
                    errorMsg = getDestValue(joRtn, "errmsg");
                    return -1;
                }
                else if (errorCode != "")
                {
                    errorMsg = getDestValue(joRtn, "errorMessage");
                    return -2;
                }
                else
                {
                    errorMsg = getDestValue(joRtn, "err_msg");
                    // For a reply such as {"infcode":"0","err_msg":""} this returns 0. A
                    // non-numeric infcode makes int.Parse throw, which the catch below turns into
                    // -1.
                    return int.Parse(getDestValue(joRtn, "infcode"));
                }
            }
            catch (Exception exp)
            {
                errorMsg = "解析中心返参发生异常：" + exp.Message;
                return -1;
            }
        }

        /// <summary>
        /// 解析与中心对接时，返回参数中的错误代码，错误内容--处方流转
        /// </summary>
        /// <param name="joRtn">json返回参数</param>
        /// <param name="errorMsg">错误信息</param>
        /// <returns>错误代码</returns>
        public static int parseCenterRtnValuePresCir(JObject joRtn, out string errorMsg)
        {
            try
            {
                // Follows the same precedence as parseCenterRtnValue, but the message is read from
                // message and the final code comes from the code key instead of infcode.
                string errcode = getDestValue(joRtn, "errcode");
                string errorCode = getDestValue(joRtn, "errorCode");
                if (errcode != "")
                {
                    errorMsg = getDestValue(joRtn, "message");
                    return -1;
                }
                else if (errorCode != "")
                {
                    errorMsg = getDestValue(joRtn, "errorMessage");
                    return -2;
                }
                else
                {
                    errorMsg = getDestValue(joRtn, "message");
                    return int.Parse(getDestValue(joRtn, "code"));
                }
            }
            catch (Exception exp)
            {
                errorMsg = "解析中心返参发生异常：" + exp.Message;
                return -1;
            }
        }


        /// <summary>
        /// 向Iris传返回数据
        /// </summary>
        /// <param name="errorCode">错误代码</param>
        /// <param name="errorMessage">错误信息</param>
        /// <param name="joResult">额外信息</param>
        /// <returns></returns>
        public static JObject setIrisReturnValue(int errorCode, string errorMessage, JObject joResult = null)
        {
            try
            {
                dynamic jo = new JObject();
                jo.errorCode = errorCode;
                jo.errorMessage = errorMessage;
                // result carries any extra data for Iris next to errorCode and errorMessage.
                jo.Add("result", joResult);
                return jo;
            }
            catch (Exception e)
            {
                return setExceptionJson(-1, "setIrisReturnValue:", e.Message);
            }
        }

        /// <summary>
        /// 解析Iris返回参数错误信息与错误代码
        /// </summary>
        /// <param name="joRtn">json返回值</param>
        /// <param name="errorMsg">错误信息</param>
        /// <returns>错误代码</returns>
        public static int parseIrisRtnValue(JObject joRtn, out string errorMsg)
        {
            try
            {
                errorMsg = getDestValue(joRtn, "errorMessage");
                // errorCode must be text that Int32 can parse. Anything else ends in the catch,
                // which returns -1 and an error message.
                return Int32.Parse(getDestValue(joRtn, "errorCode"));
            }
            catch (Exception exp)
            {
                errorMsg = "解析Iris返参发生异常：" +exp.Message;
                return -1;
            }
        }
        public static int parseCenterReturnJson(JObject json, out string errorMsg)
        {
            try
            {
                errorMsg = "";
                // The keys are indexed directly, so a missing infcode raises a
                // NullReferenceException, which the catch turns into -1. A real infcode of -1
                // gives the same return value, so the message text is what tells the two cases
                // apart.
                if (Int32.Parse(json["infcode"].ToString()) != 0)
                {
                    // err_msg is only read when infcode is non-zero. For {"infcode":0} errorMsg
                    // stays empty and 0 is returned.
                    errorMsg =json["err_msg"].ToString();
                }
                return Int32.Parse(json["infcode"].ToString());
            }
            catch (Exception e)
            {
                errorMsg = "parseCenterReturnJson" + e.Message;
                return -1;
            }
        }

        /// <summary>
        /// 组装中心入参
        /// </summary>
        /// <param name="infno">业务号</param>
        /// <param name="txtData">中心入参data字段</param>
        /// <returns></returns>
        public static string setMPCenterInpar(string infno,string txtData)
        {
            EncryptHelper encryptHelper = new EncryptHelper();
            // JObject.Parse throws on text that is not a JSON object, and this method has no
            // catch, so the exception reaches the caller.
            string signdata = SignUtil.SortInput(JObject.Parse(txtData));
            string sign = "";
            // The raw txtData is what gets encrypted. sign starts empty and is passed by ref so
            // encrypt can write to it.
            return encryptHelper.encrypt(txtData, ref sign);
        }
        /// <summary>
        /// 组装中心入参
        /// </summary>
        /// <param name="infno">业务号</param>
        /// <param name="joInput">中心入参data字段</param>
        /// <returns></returns>
        public static string setMPCenterInpar(string infno, JObject joInput)
        {
            // Delegates to the string overload using Newtonsoft's default indented ToString output
            // of joInput.
            return setMPCenterInpar(infno, joInput.ToString() );
        }


        /// <summary>
        /// 解析与中心对接时，返回参数中的错误代码，错误内容
        /// </summary>
        /// <param name="joRtn">json返回参数</param>
        /// <param name="errorMsg">错误信息</param>
        /// <returns>错误代码</returns>
        public static int parseMPRtnValue(JObject joRtn, out string errorMsg)
        {
            try
            {
                string success = getDestValue(joRtn, "success");
                string message = getDestValue(joRtn, "message");
                string data = getDestValue(joRtn, "encData");
                // Only the exact text True counts as success, so a differently cased or missing
                // success value falls into the failure branch.
                if (success != "True")
                {
                    // message is preferred, and err_msg is used only when message is empty.
                    errorMsg = message != "" ? message : getDestValue(joRtn, "err_msg");
                    return -1;
                }
                else
                {
                    // On success errorMsg holds the whole reply text, so callers can read the
                    // payload from it.
                    errorMsg = joRtn.ToString();
                    return 0;
                }
            }
            catch (Exception exp)
            {
                errorMsg = "解析中心返参发生异常：" + exp.Message;
                return -1;
            }
        }
    }
}
