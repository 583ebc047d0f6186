/*
 * Renders product pages from the template named by the product's model. The tests check paging of
 * long content, a custom page-bar label, and the errors for a missing product, an empty template
 * and a node that needs sign-in. Node and Model each insert a row and give back its id.
 */
using Xunit;

namespace Store.Tests
{
    [Collection("site")]
    public class ShopinfoTests
    {
        readonly Site site;
        public ShopinfoTests(Site site) { this.site = site; }

        string Node(int purview)
        {
            return site.Sql("INSERT INTO Node (NodeName, PurviewType) VALUES ('n', " + purview + "); SELECT last_insert_rowid();");
        }

        string Model(string template)
        {
            return site.Sql("INSERT INTO Model (ModelName, ContentModule) VALUES ('m', '" + template + "'); SELECT last_insert_rowid();");
        }

        [Fact]
        public void RendersTheProductFromItsTemplateInPages()
        {
            // The text is 700 characters in two paragraphs. The assertions expect page 1 to end
            // after the first 100 乙 and page 2 to hold the other 200.
            string text = "<p>" + new string('甲', 400) + "</p><p>" + new string('乙', 300) + "</p>";
            string id = site.NewProduct("Proname, LinPrice, Nodeid, ModelID, Procontent", "'青瓷碗', 18, " + Node(0) + ", " + Model("Shopinfo.html") + ", '" + text + "'");
            string html = new Client().Get("/Store/Shopinfo.aspx?ItemID=" + id + "&page=2").Html;
            Assert.Contains("<h1>青瓷碗</h1>", html);
            Assert.Contains("<a href=\"/Store/StoreShop.aspx\">", html);
            Assert.Contains("<div class=\"content\">" + new string('乙', 200) + "</p></div>", html);
            Assert.Contains("<div class=\"pages\"><a href=\"/Store/Shopinfo.aspx?ItemID=" + id + "&page=1\">1</a><b>[2]</b></div>", html);
            // With a ShopPageBar label, the part of the loop before $$$ renders the other pages
            // and the part after it renders the current page, so page 1 shows as <u>1</u>.
            site.Sql("INSERT INTO Label (LabelName, Content) VALUES ('ShopPageBar', '页：{loop}<i>{$pageid/}</i>$$$<u>{$pageid/}</u>{/loop}')");
            try
            {
                html = new Client().Get("/Store/Shopinfo.aspx?ItemID=" + id).Html;
                Assert.Contains("<div class=\"content\"><p>" + new string('甲', 400) + "</p><p>" + new string('乙', 100) + "</div>", html);
                Assert.Contains("<div class=\"pages\">页：<u>1</u><i>2</i></div>", html);
            }
            finally
            {
                // The label is shared by the whole site, so it is removed even when an assertion
                // fails.
                site.Sql("DELETE FROM Label");
            }
        }

        [Fact]
        public void MissingProductTemplateOrSignInIsReported()
        {
            Assert.Contains("您访问的商品信息不存在", new Client().Get("/Store/Shopinfo.aspx?ItemID=999999").Html);
            string plain = site.NewProduct("Proname, Nodeid, ModelID", "'p', " + Node(0) + ", " + Model(""));
            Assert.Contains("该商品所属模型未指定模板", new Client().Get("/Store/Shopinfo.aspx?ItemID=" + plain).Html);
            // PurviewType 1 on the node makes the page ask for sign-in and link to the login page.
            string members = site.NewProduct("Proname, Nodeid, ModelID", "'p', " + Node(1) + ", " + Model("Shopinfo.html"));
            string html = new Client().Get("/Store/Shopinfo.aspx?ItemID=" + members).Html;
            Assert.Contains("该信息所属栏目需登录验证", html);
            Assert.Contains("href=\"/User/login.aspx\"", html);
        }
    }
}
