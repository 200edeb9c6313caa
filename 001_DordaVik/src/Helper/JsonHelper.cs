/*
 * Serialises objects with Json.NET, reads values out of JObjects, strips whitespace from JSON text
 * and builds error objects. Lookups that find nothing log the path or property name through
 * Global.writeLog and return an empty string rather than null. getOutput unwraps an "output"
 * member when the response has one.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DordaVik.Variables;
using static DordaVik.Variables.Global;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace DordaVik.Helper
{
    partial class JsonHelper
    {
        /// <summary>
        /// 将对象序列化为JSON字符串
        /// 使用Json.NET库完成序列化
        /// </summary>
        /// <param name="obj">等待序列化的对象</param>
        /// <param name="missingNull">是否忽略值为null的成员</param>
        /// <returns>JSON字符串</returns>
        public static string toJsonString(object obj, bool missingNull)
        {
            // Default settings keep null members. Only missingNull switches them to Ignore, and
            // the output is indented either way.
            JsonSerializerSettings settings = new JsonSerializerSettings();
            if (missingNull)
            {
                settings.NullValueHandling = NullValueHandling.Ignore;
            }
            return JsonConvert.SerializeObject(obj, Formatting.Indented, settings);
        }
        public static string toJsonString(object obj)
        {
            // The one-argument form omits null members.
            return toJsonString(obj, true);
        }

        public static string getDestValue(JObject jo,string destPath)
        {
            // Prefixing "$." roots the path, so "data.items[0].id" becomes "$.data.items[0].id".
            // No match yields null and falls through to the log branch.
            JToken value = jo.SelectToken("$." + destPath);
            if (value != null)
            {
                return value.ToString();
            }
            else
            {
                Global.writeLog(destPath + "的JToken属性值为空");
                return "";
            }
        }

        public static T getOutput<T>(JObject response)
        {
            // A response without an "output" key is converted whole.
            if (!response.ContainsKey("output"))
                return response.ToObject<T>();
            return response["output"].ToObject<T>();
        }

        public static string getDestProperty(JObject jo, string propertyName)
        {
            JProperty value = jo.Property(propertyName);
            if (value != null)
            {
                string str = value.ToString();
                // JProperty.ToString gives "name": value, so the braces turn it into a one-member
                // object, e.g. { "id": 5}.
                return "{ "+ str+ "}";

            }
            else
            {
                Global.writeLog(propertyName + "的JProperty属性值为空");
                return "";
            }
        }

        /// <summary>
        /// JSON串压缩（去性能优化版--测试中）
        /// </summary>
        /// <param name="json">需要压缩的json串</param>
        /// <returns></returns>
        public static string Compress(string json)
        {
            StringBuilder builder = new StringBuilder();
            using (StringReader reader = new StringReader(json))
            {
                int nextCharacter = -1;
                int previousValue = -1;
                bool insideString = false;
                // A quote toggles insideString unless the preceding character is a lone backslash.
                while ((nextCharacter = reader.Read()) > -1)
                {
                    // The preceding character is checked; an escaped backslash (\\) does not count
                    // as one, so the quote after it still closes the string.
                    if (previousValue != 92 && nextCharacter == 34)
                    {
                        if (!insideString)
                        {
                            insideString = true;
                        }
                        else
                        {
                            insideString = false;
                        }
                    }
                    // Whitespace survives only inside string literals, so { "a b" : 1 } becomes
                    // {"a b":1}.
                    if (!char.IsWhiteSpace((char)nextCharacter) | insideString)
                    {
                        builder.Append((char)nextCharacter);
                    }
                    previousValue = previousValue == 92 && nextCharacter == 92 ? -1 : nextCharacter;
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// JSON串压缩（JObject版本）
        /// </summary>
        /// <param name="jsonObj">需要压缩的json对象</param>
        /// <returns></returns>
        public static string Compress(JObject jsonObj)
        {
            // SerializeObject without a Formatting argument writes compact JSON, so any
            // indentation is dropped.
            return JsonConvert.SerializeObject(jsonObj);
        }

        public static JObject setExceptionJson(int errorCode , string eventName, string errorMessage)
        {
            // The dynamic JObject lets errorCode and errorMessage be added as properties. The
            // message is eventName, a fixed separator text and errorMessage joined together.
            dynamic json = new JObject();
            json.errorCode = errorCode;
            json.errorMessage = eventName + "提示：" + errorMessage; 
            
            return json;
        }
    }
}
