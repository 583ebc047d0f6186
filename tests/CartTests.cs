/*
 * Drives the cart page through query strings, each test with a freshly created user and products.
 * It checks the message label, the line count and the total, and where needed the UserCart row.
 * Totals follow the price the page chooses: list price, quota-adjusted quantity, wholesale tier,
 * festival price or discount rate.
 */
using Xunit;

namespace Store.Tests
{
    [Collection("site")]
    public class CartTests
    {
        readonly Site site;
        public CartTests(Site site) { this.site = site; }

        string Product(string columns = "", string values = "")
        {
            // Every product gets a list price of 10 and a stock of 100; callers append extra
            // columns and values, each beginning with a comma.
            return site.NewProduct("Proname, LinPrice, Stock" + columns, "'p', 10, 100" + values);
        }

        [Fact]
        public void AddsTwoProductsAndListsThemWithTotal()
        {
            string cup = site.NewProduct("Proname, ProUnit, LinPrice, Stock", "'茶杯', '个', 12.5, 100");
            string pot = site.NewProduct("Proname, ProUnit, LinPrice, Stock", "'茶壶', '把', 80, 100");
            var browser = new Client().Login(site.NewUser()).Get("/Store/StoreCart.aspx?id=" + cup + "&Pronum=2");
            Assert.Equal("系统消息：加入购物车成功!", browser.Text("Label1"));
            browser.Get("/Store/StoreCart.aspx?id=" + pot + "&Pronum=1");
            Assert.Contains("<td>茶杯</td>", browser.Html);
            Assert.Contains("<td>茶壶</td>", browser.Html);
            Assert.Equal("2", browser.Text("Allnum"));
            // 12.5 × 2 for the cups plus 80 × 1 for the pot gives 105.00.
            Assert.Equal("105.00", browser.Text("alljiage"));
            browser.Post("Button1", "去结算");
            Assert.Contains("/Store/StoreOrder.aspx", browser.Url);
        }

        [Fact]
        public void DeletesALineAndTakesItOffTheCart()
        {
            string user = site.NewUser();
            var browser = new Client().Login(user).Get("/Store/StoreCart.aspx?id=" + Product() + "&Pronum=1");
            browser.Get("/Store/StoreCart.aspx?id=" + Product() + "&Pronum=3");
            string line = site.Sql("SELECT MAX(id) FROM UserCartPro");
            // A second, different user tries to delete the same cart line; the owner's cart must
            // stay at 10 + 3 × 10 = 40 for 4 items.
            new Client().Login(site.NewUser()).Get("/Store/StoreCart.aspx?menu=del&cid=" + line);
            Assert.Equal("40.0|4", site.Sql("SELECT AllMoney || '|' || Pronum FROM UserCart WHERE Username='" + user + "'"));
            browser.Get("/Store/StoreCart.aspx?menu=del&cid=" + line);
            Assert.Equal("删除购物车内商品ID:" + line + "成功!", browser.Text("Label1"));
            Assert.Equal("1", browser.Text("Allnum"));
            Assert.Equal("10.00", browser.Text("alljiage"));
            Assert.Equal("10.0|1", site.Sql("SELECT AllMoney || '|' || Pronum FROM UserCart WHERE Username='" + user + "'"));
        }

        [Fact]
        public void QuantityIsMovedIntoQuota()
        {
            string id = Product(", Quota, DownQuota", ", 5, 2");
            var browser = new Client().Login(site.NewUser()).Get("/Store/StoreCart.aspx?id=" + id + "&Pronum=9");
            // Asking for 9 above Quota 5 is lowered to 5.
            Assert.Contains("系统自动将数量调整到5!", browser.Text("Label1"));
            browser.Get("/Store/StoreCart.aspx?id=" + id + "&Pronum=1");
            Assert.Contains("系统自动将数量调整到2!", browser.Text("Label1"));
            // Asking for 1 under DownQuota 2 gives 2, so the total is (5 + 2) × 10 = 70.
            Assert.Equal("70.00", browser.Text("alljiage"));
        }

        [Fact]
        public void WholesaleTierSetsThePrice()
        {
            string id = Product(", Wholesales, Wholesalesinfo", ", 1, '5|8,10|7,20|6'");
            var browser = new Client().Login(site.NewUser()).Get("/Store/StoreCart.aspx?id=" + id + "&Pronum=12");
            // Tiers are quantity|price pairs; 12 items reach the 10|7 tier but not 20|6, so 12 × 7
            // = 84.
            Assert.Equal("84.00", browser.Text("alljiage"));
            browser.Get("/Store/StoreCart.aspx?id=" + Product(", Wholesalesinfo", ", ''") + "&Pronum=1");
            browser.Get("/Store/StoreCart.aspx?id=" + Product(", Wholesales, Wholesalesinfo", ", 1, '5|8'") + "&Pronum=2");
            // 84, plus 10 for the product with empty tiers, plus 2 × 10 for the last one, whose 2
            // items stay below its only tier 5|8, gives 114.
            Assert.Equal("114.00", browser.Text("alljiage"));
        }

        [Fact]
        public void StoppedSaleAndMissingStockAreRefused()
        {
            var browser = new Client().Login(site.NewUser()).Get("/Store/StoreCart.aspx?id=" + Product(", Sales", ", 0") + "&Pronum=1");
            Assert.Equal("此商品已经停止了销售!", browser.Text("Label1"));
            // This product has no Stock value, and the page refuses it as out of stock.
            browser.Get("/Store/StoreCart.aspx?id=" + site.NewProduct("Proname, LinPrice", "'p', 10") + "&Pronum=1");
            Assert.Equal("系统消息：加入购物车失败！缺货!系统不允许缺货时购买!", browser.Text("Label1"));
            Assert.Equal("0", browser.Text("Allnum"));
        }

        [Fact]
        public void FestivalPriceAndDiscountRateApply()
        {
            string festival = Product(", FestPeriod, FestlPrice", ", date('now', '-1 day') || '|' || date('now', '+2 day'), 8");
            var browser = new Client().Login(site.NewUser()).Get("/Store/StoreCart.aspx?id=" + festival + "&Pronum=2");
            // The festival period runs from yesterday to two days ahead, so 2 × 8 = 16 instead of
            // the list price.
            Assert.Equal("16.00", browser.Text("alljiage"));
            browser.Get("/Store/StoreCart.aspx?id=" + Product(", Rateset, Rate", ", 1, 20") + "&Pronum=1");
            // Rate 20 with Rateset 1 takes 20% off the list price: 10 × 0.8 = 8, added to 16 gives
            // 24.
            Assert.Equal("24.00", browser.Text("alljiage"));
        }

        [Fact]
        public void ElevenLinesMakeTwoPages()
        {
            var browser = new Client().Login(site.NewUser());
            for (int i = 0; i < 11; i++) browser.Get("/Store/StoreCart.aspx?id=" + Product() + "&Pronum=1");
            Assert.Equal("11", browser.Text("Allnum"));
            // Each listed line has one delete link, so ten links means page 1 holds ten of the
            // eleven lines.
            Assert.Equal(10, System.Text.RegularExpressions.Regex.Matches(browser.Html, "menu=del").Count);
            // Changing the page dropdown posts back with the dropdown as the event target.
            browser.Post("__EVENTTARGET", "DropDownList1", "DropDownList1", "2");
            Assert.Equal("2", browser.Text("Nowpage"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(browser.Html, "menu=del"));
            // The total still covers all eleven lines, not only the one on page 2.
            Assert.Equal("110.00", browser.Text("alljiage"));
        }
    }
}
