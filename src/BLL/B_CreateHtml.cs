/*
 * Fills product page templates and splits long content into pages. CreateHtml swaps {$Field/} tags
 * for values from the product's row. GetContentPage cuts content into pages by counting only the
 * characters that fall outside HTML tags. GetPage expands a {loop}…{/loop} block into one pager
 * entry per page. The three methods share no state.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 由模板生成商品页
    /// </summary>
    public class B_CreateHtml
    {
        /// <summary>
        /// 把 {$字段名/} 替换为该商品的字段值；不是商品字段的标签保持不变
        /// </summary>
        public string CreateHtml(string HtmlCode, int NodeID, int ItemID, string IsStatic)
        {
            DataTable dt = new B_UserProduct().GetProductByUid(ItemID);
            // With no product row, the template comes back unchanged, with every tag still in it.
            if (dt.Rows.Count == 0) { return HtmlCode; }
            DataRow row = dt.Rows[0];
            // Tag names must match \w+. A tag that is not a column, such as {$Foo/} when there is
            // no Foo column, is left as it is.
            return Regex.Replace(HtmlCode, @"\{\$(\w+)/\}", m => dt.Columns.Contains(m.Groups[1].Value) ? row[m.Groups[1].Value].ToString() : m.Value);
        }

        /// <summary>
        /// 把内容分成约 TitleNum 个字的若干页，不在 HTML 标签内断开
        /// </summary>
        public IList<string> GetContentPage(string Content, int TitleNum)
        {
            IList<string> pages = new List<string>();
            int start = 0, count = 0;
            bool inTag = false;
            // Characters inside < > are not counted, so a page never ends inside a tag. For
            // example, "<b>abcd</b>" with TitleNum 2 gives "<b>ab", "cd" and "</b>". A TitleNum of
            // 0 or less puts each counted character on its own page.
            for (int i = 0; i < Content.Length; i++)
            {
                if (Content[i] == '<') { inTag = true; }
                else if (Content[i] == '>') { inTag = false; }
                else if (!inTag && ++count >= TitleNum)
                {
                    pages.Add(Content.Substring(start, i + 1 - start));
                    start = i + 1;
                    count = 0;
                }
            }
            // Whatever follows the last full page, including trailing tags, becomes the final
            // page. Empty content gives an empty list.
            if (start < Content.Length) { pages.Add(Content.Substring(start)); }
            return pages;
        }

        /// <summary>
        /// 分页条：{loop}…{/loop} 每页写一次，$$$ 前用于其他页，后用于当前页
        /// </summary>
        public string GetPage(string SegmentCode, int ItemID, int PageNum, int PageCount, int TitleNum)
        {
            // The match is non-greedy, so only the first {loop} block is expanded. With no block,
            // the segment is returned unchanged.
            Match loop = Regex.Match(SegmentCode, @"\{loop\}([\s\S]*?)\{/loop\}");
            if (!loop.Success) { return SegmentCode; }
            // Without $$$ there is only one part, and every page uses it, the current page
            // included.
            string[] parts = loop.Groups[1].Value.Split(new string[] { "$$$" }, System.StringSplitOptions.None);
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= PageCount; i++)
            {
                // For example, with PageNum 2 and PageCount 3, pages 1 and 3 use the text before
                // $$$ and page 2 uses the text after it.
                string item = (i == PageNum && parts.Length > 1) ? parts[1] : parts[0];
                sb.Append(item.Replace("{$pageurl/}", HttpContext.Current.Request.Path + "?ItemID=" + ItemID + "&page=" + i).Replace("{$pageid/}", i.ToString()));
            }
            // Replace swaps every copy of the matched block text, not just the first.
            return SegmentCode.Replace(loop.Value, sb.ToString());
        }
    }
}
