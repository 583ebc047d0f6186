/*
 * Checks on request input. FilterBadChar strips a set of characters. StartProcessRequest ends any
 * request whose query string contains SQL keywords or certain punctuation.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace ZoomLa.Common
{
    public static class DataSecurity
    {
        /// <summary>
        /// 过滤引号、尖括号等危险字符；null 返回 ""
        /// </summary>
        public static string FilterBadChar(string strchar)
        {
            // Removes ' " < > ; % & and backslash outright; for example, "a'b<c" becomes "abc".
            return string.IsNullOrEmpty(strchar) ? "" : Regex.Replace(strchar, "['\"<>;%&\\\\]", "");
        }

        /// <summary>
        /// 查询字符串中含有 SQL 注入文字时中止请求
        /// </summary>
        public static void StartProcessRequest()
        {
            string query = HttpUtility.UrlDecode(HttpContext.Current.Request.Url.Query);
            // Keywords match only as whole words, in any case. So "selected" passes, but "Select"
            // on its own ends the request through WriteErrMsg.
            if (Regex.IsMatch(query, @"'|--|;|/\*|\b(select|insert|update|delete|drop|exec|union|truncate)\b", RegexOptions.IgnoreCase))
            {
                function.WriteErrMsg("您提交的参数中含有非法字符!");
            }
        }
    }
}
