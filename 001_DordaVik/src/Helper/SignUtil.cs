/*
 * Builds a sign string by reordering a JSON object's top-level keys.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DordaVik.Helper
{
    public static class SignUtil
    {
        /// <summary>
        /// 按键名排序后的紧凑JSON文本（待签名串）
        /// </summary>
        public static string SortInput(JObject jo)
        {
            // Ordinal order puts "B" before "a"; nested objects keep their key order.
            return new JObject(jo.Properties().OrderBy(p => p.Name, StringComparer.Ordinal)).ToString(Formatting.None);
        }
    }
}
