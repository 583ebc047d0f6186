/*
 * Masks sensitive words loaded from the Sensitivity table, replacing each with asterisks.
 */
using System.Data;
using ZoomLa.Common;

namespace ZoomLa.BLL
{
    public class B_Sensitivity
    {
        /// <summary>
        /// 把敏感词替换为同样长度的 *
        /// </summary>
        public string ProcessSen(string text)
        {
            if (string.IsNullOrEmpty(text)) { return text; }
            foreach (DataRow dr in SqlHelper.Query("SELECT Keyname FROM Sensitivity").Rows)
            {
                string word = dr["Keyname"].ToString();
                // Words are applied in the order returned, and matching is case-sensitive. For
                // example, "ab" in "abc" gives "**c". Empty keys are skipped.
                if (word != "") { text = text.Replace(word, new string('*', word.Length)); }
            }
            return text;
        }
    }
}
