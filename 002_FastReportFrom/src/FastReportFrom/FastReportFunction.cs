/*
 * Converts a numeric amount into formal Chinese capital-numeral money text for FastReport
 * expressions, and registers that converter with the report engine. moneyToChinese is the public
 * entry point: it turns the value into text and hands it to stringToChinese. If anything throws,
 * it returns the input unchanged. stringToChinese rounds to two decimals, maps each character from
 * the right to a digit plus its position unit, then collapses zero runs with a fixed series of
 * replacements. numberToChinese reaches the same kind of text through a format string and two
 * regular expressions. Register adds the class and moneyToChinese to the designer's function list
 * once.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Reflection;
using FastReport.Utils;

namespace FastReportFrom
{
    /// <summary>
    /// Holds only static members, so Register can hand the report engine a MethodInfo without
    /// needing an instance.
    /// </summary>
    public class FastReportFunction
    {
        //人民币小写转大写 print中使用moneyToChinese(金额)【大于万亿会出错因为价格不可能超过万亿所以不用考虑】
        public static Object moneyToChinese(Object money)
        {
            try
            {
                // Whatever the input type, the amount becomes its default string form, so a
                // decimal 12.5 becomes "12.5". A null becomes an empty string, which makes
                // stringToChinese throw and lands in the catch below.
                string moneyStr = String.Format("{0}", money);
                return stringToChinese(moneyStr);
            }
            catch (System.Exception)
            {
                // Non-numeric or empty input comes back untouched, so a report shows the raw value
                // instead of failing.
                return money;
            }
        }


        private static string numberToChinese(double money)
        {
            string moneyStr, tempPatternStr, resultStr;
            try
            {
                // The custom format interleaves letter markers C to L with the integer digit
                // positions and forces two decimal digits: the tenths are followed by B and the
                // hundredths by A. The letters later become unit characters.
                moneyStr = money.ToString("#L#E#D#C#K#E#D#C#J#E#D#C#I#E#D#C#H#E#D#C#G#E#D#C#F#E#D#C#.0B0A");
                // Drops everything before the first nonzero digit and rewrites zero runs followed
                // by markers, keeping only the captured group marker b and zero z.
                tempPatternStr = Regex.Replace(moneyStr, @"((?<=-|^)[^1-9]*)|((?'z'0)[0A-E]*((?=[1-9])|(?'-z'(?=[F-L\.]|$))))|((?'b'[F-L])(?'z'0)[0A-L]*((?=[1-9])|(?'-z'(?=[\.]|$))))", "${b}${z}");
                // Each character indexes the table by its distance from '-': '-' gives 负, '.'
                // gives 元, '0' to '9' give 零 to 玖, and A to L give 分, 角, 拾, 佰, 仟, 万 and the larger
                // group units in order.
                resultStr = Regex.Replace(tempPatternStr, ".", m => "负元空零壹贰叁肆伍陆柒捌玖空空空空空空空分角拾佰仟万億兆京垓秭穰"[m.Value[0] - '-'].ToString());
            }
            catch (System.Exception)
            {
                // On any failure, the plain numeric text is returned instead.
                resultStr = money.ToString();
            }
            return resultStr;
        }
        private static string stringToChinese(string LowerMoney)
        {
            bool Negative = false;
            // Only a leading minus is recognized. It is removed here and reattached as 负 at the
            // end, so the digit loop only sees an unsigned amount.
            if (LowerMoney.Trim().Substring(0, 1) == "-")
            {//处理负数
                LowerMoney = LowerMoney.Trim().Remove(0, 1);
                Negative = true;
            }
            string sChinese = null;
            string sPoint = null;
            string sTmp;
            int i;
            // Rounding to two places and reformatting normalizes the text; for example "3.456"
            // becomes "3.46" and "1005.5" stays "1005.5".
            LowerMoney = System.Convert.ToString(Math.Round(Double.Parse(LowerMoney), 2));
            if (LowerMoney.IndexOf(".") > 0)
            {
                // After padding, the text always ends in a dot and two digits: "1005.5" becomes
                // "1005.50", and "12" gets ".00" below. This is what lets the loop treat position
                // 3 from the right as the 圆 mark.
                if (LowerMoney.IndexOf(".") == LowerMoney.Length - 2)
                {
                    LowerMoney = LowerMoney + "0";
                }
            }
            else
            {
                LowerMoney = LowerMoney + ".00";
            }
            // Walks the text right to left with i counting from 1: 1 is the 分 digit, 2 the 角
            // digit, 3 the dot, 4 the ones digit, then tens, hundreds, thousands, ten-thousands
            // and so on.
            i = 1;
            sTmp = "";
            while (!(i > LowerMoney.Length))
            {
                switch (LowerMoney.Substring(LowerMoney.Length - i, 1))
                {
                    case ".":
                        sPoint = "圆";
                        break;
                    case "0":
                        sPoint = "零";
                        break;
                    case "1":
                        sPoint = "壹";
                        break;
                    case "2":
                        sPoint = "贰";
                        break;
                    case "3":
                        sPoint = "叁";
                        break;
                    case "4":
                        sPoint = "肆";
                        break;
                    case "5":
                        sPoint = "伍";
                        break;
                    case "6":
                        sPoint = "陆";
                        break;
                    case "7":
                        sPoint = "柒";
                        break;
                    case "8":
                        sPoint = "捌";
                        break;
                    case "9":
                        sPoint = "玖";
                        break;
                }
                // The unit depends only on position. For example, 1005.50 yields 零分, 伍角, 圆, 伍, 零拾,
                // 零佰 and 壹仟, prepended into 壹仟零佰零拾伍圆伍角零分.
                switch (i)
                {
                    case 1:
                        sChinese = sPoint + "分";
                        break;

                    case 2:
                        sChinese = sPoint + "角";
                        break;
                    case 3:
                        // Position 3 is always the dot, so sPoint already holds 圆 and needs no
                        // unit.
                        sChinese = sPoint ?? "";
                        break;
                    case 4:
                        // The ones digit stands alone because 圆 follows it.
                        sChinese = sPoint ?? "";
                        break;
                    case 5:
                        sChinese = sPoint + "拾";
                        break;
                    case 6:
                        sChinese = sPoint + "佰";
                        break;
                    case 7:
                        sChinese = sPoint + "仟";
                        break;
                    case 8:
                        sChinese = sPoint + "万";
                        break;
                    case 9:
                        sChinese = sPoint + "拾";
                        break;
                    case 10:
                        sChinese = sPoint + "佰";
                        break;
                    case 11:
                        sChinese = sPoint + "仟";
                        break;
                    case 12:
                        sChinese = sPoint + "亿";
                        break;
                    case 13:
                        sChinese = sPoint + "拾";
                        break;
                    case 14:
                        sChinese = sPoint + "佰";
                        break;
                    case 15:
                        sChinese = sPoint + "仟";
                        break;
                    case 16:
                        sChinese = sPoint + "万";
                        break;
                    default:
                        sChinese = sPoint ?? "";
                        break;
                }
                sTmp = sChinese + sTmp;
                i = i + 1;
            }
            // Order matters here: zero-with-unit pairs become bare zeros first, then zero runs
            // shrink. So 壹仟零佰零拾伍圆伍角零分 turns into 壹仟零伍圆伍角零分 and finally 壹仟零伍圆伍角整.
            sTmp = sTmp.Replace("零拾", "零");
            sTmp = sTmp.Replace("零佰", "零");
            sTmp = sTmp.Replace("零仟", "零");
            sTmp = sTmp.Replace("零零零", "零");
            sTmp = sTmp.Replace("零零", "零");
            // A missing fraction becomes 整. 零角零分 must be handled before 零分, or it would end up as
            // 零整.
            sTmp = sTmp.Replace("零角零分", "整");
            sTmp = sTmp.Replace("零分", "整");
            sTmp = sTmp.Replace("零角", "零");
            // Longer group patterns go first, so a zero 亿 or 万 group is dropped before the shorter
            // 零亿, 零万 and 零圆 rules run.
            sTmp = sTmp.Replace("零亿零万零圆", "亿圆");
            sTmp = sTmp.Replace("亿零万零圆", "亿圆");
            sTmp = sTmp.Replace("零亿零万", "亿");
            sTmp = sTmp.Replace("零万零圆", "万圆");
            sTmp = sTmp.Replace("零亿", "亿");
            sTmp = sTmp.Replace("亿零万", "亿零");
            sTmp = sTmp.Replace("零万", "万");
            sTmp = sTmp.Replace("零圆", "圆");
            sTmp = sTmp.Replace("零零", "零");
            // 对壹圆以下的金额的处理。
            if (sTmp.Substring(0, 1) == "圆")
            {
                // Amounts under one yuan start with a leftover 圆 at this point; for example 0.5
                // arrives as 圆伍角整 and leaves as 伍角整.
                sTmp = sTmp.Substring(1, sTmp.Length - 1);
            }
            if (sTmp.Substring(0, 1) == "零")
            {
                // Removes a leading zero left by amounts such as 0.05, whose text reaches here as
                // 圆零伍分 and loses 圆 just above, ending as 伍分.
                sTmp = sTmp.Substring(1, sTmp.Length - 1);
            }
            if (sTmp.Substring(0, 1) == "角")
            {
                sTmp = sTmp.Substring(1, sTmp.Length - 1);
            }
            if (sTmp.Substring(0, 1) == "分")
            {
                sTmp = sTmp.Substring(1, sTmp.Length - 1);
            }
            if (sTmp.Substring(0, 1) == "整")
            {
                // Zero has collapsed to a bare 整 by this point, so it is replaced by the full 零圆整.
                sTmp = "零圆整";
            }
            if (Negative == true)
            {//处理负数
                return "负" + sTmp;
            }
            else
            {
                return sTmp;
            }
        }
        //人民币小写转大写 print中使用moneyToChinese(金额)【大于万亿会出错因为价格不可能超过万亿所以不用考虑】---end------

        //注册方法
        public static void Register()
        {
            // use reflection to get method info
            
            Type type = typeof(FastReportFunction);
            // GetMethod looks the converter up by name; after a rename, method would be null and
            // registration would be skipped.
            var method = type.GetMethod("moneyToChinese");

            // IsTypeRegistered keeps repeated Register calls from adding the type and function a
            // second time.
            if (!RegisteredObjects.IsTypeRegistered(type) && method != null)
            {
                RegisteredObjects.Add(type, "Functions,CustomFunctions", 52, -1);
                // Puts moneyToChinese under the CustomFunctions category, so report expressions
                // can call it by name.
                RegisteredObjects.AddFunction(method, "CustomFunctions");
            }
        }
    }
}
