/*
 * Takes carts through the order form to an order, checking the order row, stock, cart clean-up,
 * the hand-off to payment and the refusals. The helpers are used in order: Shopper makes a user
 * with a delivery method, Fill puts two of each product in the cart and opens the order page, and
 * Form fills that page's fields. The test that adds site-wide fields removes them in a finally
 * block.
 */
using System.Linq;
using Xunit;

namespace Store.Tests
{
    [Collection("site")]
    public class OrderTests
    {
        readonly Site site;
        public OrderTests(Site site) { this.site = site; }

        /// <summary>A new user with a delivery method of their own; a payment platform exists.</summary>
        string Shopper()
        {
            string user = site.NewUser();
            // The payment platform is inserted only when PayPlat is empty, so repeated calls add
            // no more rows.
            site.Sql("INSERT INTO S_FloGoods (UserID, GoodsMethod) SELECT UserID, '快递' FROM Users WHERE UserName='" + user + "';"
                + "INSERT INTO PayPlat (PayPlatName) SELECT '银行转账' WHERE NOT EXISTS (SELECT 1 FROM PayPlat)");
            return user;
        }

        /// <summary>Puts two of each product in the cart and opens the order form.</summary>
        static Client Fill(Client browser, params string[] products)
        {
            // Each product is added with quantity 2 for the signed-in user.
            foreach (string id in products) browser.Get("/Store/StoreCart.aspx?id=" + id + "&Pronum=2");
            return browser.Get("/Store/StoreOrder.aspx");
        }

        /// <summary>The order form's fields, with the user's own delivery method.</summary>
        static string[] Form(Client browser, params string[] more)
        {
            // Takes the value of the first option in the Delivery list; it is empty if the page
            // has no such list.
            string delivery = System.Text.RegularExpressions.Regex.Match(browser.Html, "id=\"Delivery\">\\s*<option value=\"(\\d+)\"").Groups[1].Value;
            // Extra pairs come last, and Post lets later pairs overwrite earlier ones.
            return new[] { "Receiver", "张三", "Jiedao", "广东省广州市天河路1号", "Email", "a@b.cn", "Phone", "020-1234", "ZipCode", "510000",
                "Mobile", "13800000001", "Delivery", delivery, "Payment", "1", "Deliverytime", "1", "Button1", "提交订单" }.Concat(more).ToArray();
        }

        string Product(string name, int stock)
        {
            return site.NewProduct("Proname, LinPrice, Stock", "'" + name + "', 10, " + stock);
        }

        [Fact]
        public void SubmitsTheCartAsAnOrderAndGoesOnToPayment()
        {
            // b has only 2 in stock, exactly the 2 that Fill puts in the cart.
            string a = Product("a", 100), b = site.NewProduct("Proname, LinPrice, Stock", "'b', 5, 2");
            string user = Shopper();
            var browser = Fill(new Client().Login(user), a, b);
            string cart = site.Sql("SELECT id FROM UserCart WHERE Username='" + user + "'");
            browser.Post(Form(browser));
            string order = site.Sql("SELECT OrderNo FROM UserOrderList WHERE AddUser='" + user + "'");
            Assert.StartsWith("DD", order);
            Assert.Contains("location.href='/Store/StockOrderOver.aspx?OrderCode=" + order + "'", browser.Html);
            // 2 × 10 for a plus 2 × 5 for b makes 30.
            Assert.Equal("张三|30.0", site.Sql("SELECT Receiver || '|' || Ordersamount FROM UserOrderList WHERE OrderNo='" + order + "'"));
            // Ordering takes 2 from each stock: 100 becomes 98 and 2 becomes 0.
            Assert.Equal("98|0", site.Sql("SELECT group_concat(Stock, '|') FROM UserProduct WHERE ID IN (" + a + "," + b + ")"));
            // The cart row read before posting is gone, while both of its lines are kept and
            // linked to the order through Orderid.
            Assert.Equal("", site.Sql("SELECT id FROM UserCart WHERE id=" + cart));
            Assert.Equal("2", site.Sql("SELECT COUNT(*) FROM UserCartPro p JOIN UserOrderList o ON p.Orderid=o.id WHERE o.OrderNo='" + order + "'"));
            // Online payment sends the browser to the payment page, where the order is still
            // unpaid.
            browser.Get("/Store/StockOrderOver.aspx?OrderCode=" + order).Post("Button1", "在线支付");
            Assert.Contains("/PayOnline/StoreOrderpay.aspx?OrderCode=" + order, browser.Url);
            Assert.Contains("未支付", browser.Html);
        }

        [Fact]
        public void ProductLackingStockIsNamedAndTheOrderRefused()
        {
            string user = Shopper();
            // Stock 1 is below the 2 ordered, so the product is named with a trailing 、 and no
            // order is written.
            var browser = Fill(new Client().Login(user), Product("缺货杯", 1));
            browser.Post(Form(browser));
            Assert.Contains("购物车内包含缺货商品：缺货杯、", browser.Text("Label1"));
            Assert.Equal("0", site.Sql("SELECT COUNT(*) FROM UserOrderList WHERE AddUser='" + user + "'"));
        }

        [Fact]
        public void ExtraFieldsAreRequiredAndMasked()
        {
            // Adds a required extra field, Remark, and a sensitive word for the whole site;
            // finally removes them so other tests sharing the site are unaffected.
            site.Sql("INSERT INTO OrderBaseField (FieldName, FieldAlias, IsNotNull) VALUES ('Remark', '备注', 1); INSERT INTO Sensitivity (Keyname) VALUES ('坏词')");
            try
            {
                string user = Shopper();
                var browser = Fill(new Client().Login(user), Product("a", 100));
                Assert.Contains("<b>备注：</b></li>\r\n<li style='width:75%'><input type=\"text\" name=\"txt_Remark\" />", browser.Html);
                // Posting without txt_Remark is refused, which leaves no order and keeps the cart.
                Assert.Contains("备注不能为空!", browser.Post(Form(browser)).Html);
                Assert.Equal("0|1", site.Sql("SELECT (SELECT COUNT(*) FROM UserOrderList WHERE AddUser='" + user + "') || '|' || COUNT(*) FROM UserCart WHERE Username='" + user + "'"));
                Fill(browser, Product("b", 100)).Post(Form(browser, "txt_Remark", "不要坏词"));
                // The two-character word is replaced by two asterisks.
                Assert.Equal("不要**", site.Sql("SELECT v.FieldValue FROM OrderFieldValue v JOIN UserOrderList o ON v.OrderID=o.id WHERE o.AddUser='" + user + "' AND v.FieldName='Remark'"));
            }
            finally
            {
                site.Sql("DELETE FROM OrderBaseField; DELETE FROM Sensitivity");
            }
        }

        [Fact]
        public void FixedTimeServiceAddsTheSiteFee()
        {
            string user = Shopper();
            var browser = new Client().Login(user).Get("/Store/StoreCart.aspx?id=" + Product("a", 100) + "&Pronum=2").Get("/Store/StoreOrder.aspx?types=1");
            browser.Post(Form(browser, "rblTime", "定点服务", "hf", "0", "txtDatas", "2026-12-20", "txtTimes", "10:00"));
            // The order total is 30 for goods worth 2 × 10, so the fixed-time service adds 10.
            // Deveryinfo holds the service type and the time as 定点服务|10:00.
            Assert.Equal("30.0|定点服务|10:00", site.Sql("SELECT Ordersamount || '|' || Deveryinfo FROM UserOrderList WHERE AddUser='" + user + "'"));
        }

        [Fact]
        public void AnotherUsersCartIsNeitherShownNorOrdered()
        {
            string alice = Shopper(), bob = Shopper();
            // Logging in as bob reuses the same cookie container, so the session switches while
            // alice's cart stays in the database.
            var browser = Fill(new Client().Login(alice), Product("a", 100)).Login(bob);
            Assert.Contains("无购物车信息", browser.Get("/Store/StoreCart.aspx").Text("Label1"));
            Assert.DoesNotContain("menu=del", browser.Html);
            browser.Get("/Store/StoreOrder.aspx").Post(Form(browser));
            // bob has no cart yet, so submitting the form is refused.
            Assert.Equal("无购物车信息!请把商品加入购物车!", browser.Text("Label1"));
            Fill(browser, Product("b", 100)).Post(Form(browser));
            // bob's order holds only his own product, 2 × 10 = 20, and alice's cart row is still
            // there.
            Assert.Equal("20.0|1", site.Sql("SELECT Ordersamount || '|' || (SELECT COUNT(*) FROM UserCart WHERE Username='" + alice + "') FROM UserOrderList WHERE AddUser='" + bob + "'"));
        }

        [Fact]
        public void SavedAddressesFillTheFormAndANewOneIsSaved()
        {
            string user = Shopper();
            // Saves two addresses; the first is the default and should fill the form on load.
            site.Sql("INSERT INTO UserRecei (UserID, ReceivName, Provinces, Street, Zipcode, Email, phone, MobileNum, isDefault) SELECT UserID, '李四', '北京 北京', '长安街2号', '100000', 'l@b.cn', '', '13900000002', 1 FROM Users WHERE UserName='" + user + "';"
                + "INSERT INTO UserRecei (UserID, ReceivName, Provinces, Street, Zipcode, Email, phone, MobileNum, isDefault) SELECT UserID, '王五', '浙江 杭州', '西湖路3号', '310000', 'w@b.cn', '0571-1', '', 0 FROM Users WHERE UserName='" + user + "'");
            var browser = Fill(new Client().Login(user), Product("a", 100));
            Assert.Contains("value=\"李四\" name=\"Receiver\"", browser.Html);
            // Provinces '北京 北京' and the street are joined as 北京省北京市长安街2号.
            Assert.Contains("value=\"北京省北京市长安街2号\" name=\"Jiedao\"", browser.Html);
            string other = site.Sql("SELECT ID FROM UserRecei WHERE ReceivName='王五' ORDER BY ID DESC LIMIT 1");
            // Picking the other address in the dddizhi list posts back and refills the fields.
            browser.Post("__EVENTTARGET", "dddizhi", "dddizhi", other);
            Assert.Contains("value=\"王五\" name=\"Receiver\"", browser.Html);
            Assert.Contains("value=\"0571-1\" name=\"Phone\"", browser.Html);
            browser.Post(Form(browser, "cbAdd", "on"));
            // cbAdd saves the submitted address: the joined Jiedao is split back into Provinces
            // '广东 广州' and Street, and the address is marked as default.
            Assert.Equal("广东 广州|天河路1号|1", site.Sql("SELECT Provinces || '|' || Street || '|' || isDefault FROM UserRecei WHERE ReceivName='张三' AND UserID=(SELECT UserID FROM Users WHERE UserName='" + user + "')"));
        }
    }
}
