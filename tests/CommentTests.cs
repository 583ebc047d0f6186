/*
 * Posts product comments through the comment page and checks three things: Label1 shows the count
 * for the product and comment type, scores show as labels, and rows are stored. It also checks
 * that a missing ID or an empty title is refused.
 */
using Xunit;

namespace Store.Tests
{
    [Collection("site")]
    public class CommentTests
    {
        readonly Site site;
        public CommentTests(Site site) { this.site = site; }

        [Fact]
        public void AddedCommentsAreListedWithCountAndScore()
        {
            string id = site.NewProduct("Proname", "'c'");
            string user = site.NewUser();
            var browser = new Client().Login(user).Get("/Store/ShopComment.aspx?ID=" + id + "&ComType=0");
            Assert.Equal("0", browser.Text("Label1"));
            browser.Post("txttitle", "好杯子", "TxtContents", "很好用", "DDLScore", "1", "Button1", "发表评论");
            Assert.Equal("1", browser.Text("Label1"));
            browser.Post("txttitle", "裂了", "TxtContents", "有裂纹", "DDLScore", "3", "Button1", "发表评论");
            Assert.Equal("2", browser.Text("Label1"));
            // Score 1 is shown as 好评 and score 3 as 差评, each followed by the author.
            Assert.Contains("<b>好杯子</b> [好评] " + user, browser.Html);
            Assert.Contains("<b>裂了</b> [差评] " + user, browser.Html);
            Assert.Equal("2|2", site.Sql("SELECT COUNT(*) || '|' || SUM(Proid=" + id + ") FROM ShopCommentary WHERE Storeid=" + id + " AND ComType=0"));
            // Comments are counted per ComType, so type 1 of the same product still shows 0, even
            // to an anonymous visitor.
            Assert.Equal("0", new Client().Get("/Store/ShopComment.aspx?ID=" + id + "&ComType=1").Text("Label1"));
        }

        [Fact]
        public void MissingIdShowsTheError()
        {
            Assert.Contains("ComType传递参数错误!", new Client().Get("/Store/ShopComment.aspx?ComType=0").Html);
        }

        [Fact]
        public void EmptyTitleIsRefused()
        {
            // No product with this ID is created; the required-title check alone must stop the
            // post.
            var browser = new Client().Login(site.NewUser()).Get("/Store/ShopComment.aspx?ID=424242&ComType=0");
            browser.Post("txttitle", "", "TxtContents", "内容", "DDLScore", "2", "Button1", "发表评论");
            Assert.Contains("请输入评论标题", browser.Html);
            Assert.Equal("0", site.Sql("SELECT COUNT(*) FROM ShopCommentary WHERE Storeid=424242"));
        }
    }
}
