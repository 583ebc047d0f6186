/*
 * Hashes UTF-8 text with MD5 and returns a slice of the 32-character lowercase hex digest. Null
 * text is hashed as an empty string.
 */
using System.Security.Cryptography;
using System.Text;

namespace ZoomLa.Common
{
    public static class StringHelper
    {
        /// <summary>
        /// 取 MD5 十六进制字符串中从 start 开始的 length 位
        /// </summary>
        public static string MD5A(string text, int start, int length)
        {
            StringBuilder sb = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")))
                {
                    sb.Append(b.ToString("x2"));
                }
            }
            // start and length index into the 32 hex characters, so start+length must not exceed
            // 32. For example, (8,16) gives the middle 16.
            return sb.ToString().Substring(start, length);
        }
    }
}
