/*
 * Converts JSON to XML text rooted at an input element, and prefixes XML text with a declaration.
 */
using System.Xml.Linq;
using Newtonsoft.Json;

namespace DordaVik.Helper
{
    /// <summary>
    /// JSON与XML转换
    /// </summary>
    class XmlHelper
    {
        /// <summary>
        /// JSON对象转为以input为根节点的XML文本
        /// </summary>
        public string ToXML(string json)
        {
            // The JSON must be an object; its properties become child elements of input.
            return JsonConvert.DeserializeXNode(json, "input").ToString();
        }

        /// <summary>
        /// 加上XML声明，得到可写入文件的XML文本
        /// </summary>
        public string setInput(XElement root)
        {
            // The declaration has no standalone attribute and sits on its own line.
            return new XDeclaration("1.0", "UTF-8", null).ToString() + "\r\n" + root.ToString();
        }
    }
}
