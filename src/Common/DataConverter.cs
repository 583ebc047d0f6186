/*
 * Turns loosely typed values into numbers, dates and booleans. Each method first formats the input
 * with Convert.ToString, then parses that text.
 */
using System;

namespace ZoomLa.Common
{
    /// <summary>
    /// 类型转换：空值、DBNull、非数字或溢出时返回 0、false 或默认日期，不抛出异常
    /// </summary>
    public static class DataConverter
    {
        public static int CLng(object input)
        {
            string s = Convert.ToString(input);
            int i;
            if (int.TryParse(s, out i)) { return i; }
            double d;
            // Text that is not an integer falls back to double and is rounded to even: "2.5" gives
            // 2 and "3.5" gives 4. Values outside the int range give 0.
            return double.TryParse(s, out d) && d >= int.MinValue && d <= int.MaxValue ? (int)Math.Round(d) : 0;
        }

        public static double CDouble(object input)
        {
            double d;
            return double.TryParse(Convert.ToString(input), out d) ? d : 0;
        }

        public static decimal CDecimal(object input)
        {
            decimal d;
            // Null, DBNull and text that is not a number all give 0.
            return decimal.TryParse(Convert.ToString(input), out d) ? d : 0;
        }

        public static DateTime CDate(object input)
        {
            DateTime d;
            // Text that cannot be parsed yields the current time, not a fixed date.
            return DateTime.TryParse(Convert.ToString(input), out d) ? d : DateTime.Now;
        }

        public static bool CBool(object input)
        {
            string s = Convert.ToString(input).Trim();
            // Only "1" or "true", in any case and ignoring surrounding spaces, count as true.
            // Values such as "yes" or "2" give false.
            return s == "1" || s.Equals("True", StringComparison.OrdinalIgnoreCase);
        }
    }
}
