/*
 * Exercises group buying on BuildupShop and bidding on CompeteShop for products created with
 * Colonel 1 and 2. Each test checks the deposit taken from the user's Purse, the participant list
 * and the refusals. Purse reads the balance straight from the Users table, so every deposit is
 * checked in the database rather than on the page.
 */
using Xunit;

namespace Store.Tests
{
    [Collection("site")]
    public class GroupBuyTests
    {
        readonly Site site;
        public GroupBuyTests(Site site) { this.site = site; }

        string Purse(string user)
        {
            return site.Sql("SELECT Purse FROM Users WHERE UserName='" + user + "'");
        }

        [Fact]
        public void JoiningAGroupBuyTakesTheDepositAndCountsTheUser()
        {
            string id = site.NewProduct("Proname, Colonel, ColonelMoney, CautionMoney, ColonelNum", "'团购杯', 1, 50, 20, 10");
            string user = site.NewUser(100);
            var browser = new Client().Login(user).Get("/Store/StoreCart.aspx?id=" + id + "&Pronum=1");
            // A Colonel 1 product added to the cart is sent on to the group-buy page with its id
            // and quantity.
            Assert.Contains("/Store/BuildupShop.aspx?Pronum=1&id=" + id, browser.Url);
            Assert.Equal("团购杯", browser.Text("lblProName"));
            browser.Post("txtNum", "-2", "Button1", "参加团购");
            // A negative count is refused with an alert, and no money leaves the purse.
            Assert.Contains("alert('参团数量必须大于0！')", browser.Html);
            Assert.Equal("100.0", Purse(user));
            browser.Get("/Store/BuildupShop.aspx?id=" + id).Post("txtNum", "3", "Button1", "参加团购");
            // Joining with 3 takes 3 × CautionMoney 20 = 60 from 100.
            Assert.Equal("40.0", Purse(user));
            browser.Get("/Store/BuildupShop.aspx?id=" + id);
            Assert.Equal("3", browser.Text("lblParticipatenum"));
            // The list shows the user with their count, one row in all.
            Assert.Contains("<td>" + user + "</td><td>3</td>", browser.Html);
            Assert.Equal("1", browser.Text("Allnum"));
        }

        [Fact]
        public void BiddingTakesTheDepositOnceAndShowsTheHighestBid()
        {
            string id = site.NewProduct("Proname, Colonel, ColonelMoney, CautionMoney", "'拍卖壶', 2, 100, 30");
            string user = site.NewUser(100);
            var browser = new Client().Login(user).Get("/Store/CompeteShop.aspx?id=" + id);
            Assert.Equal("暂时没有竞拍记录", browser.Text("lblMaxMoney"));
            browser.Post("txtMoney", "120", "Button1", "出价");
            browser.Get("/Store/CompeteShop.aspx?id=" + id).Post("txtMoney", "150", "Button1", "出价");
            browser.Get("/Store/CompeteShop.aspx?id=" + id);
            // Two bids take the deposit of 30 only once: 100 − 30 = 70.
            Assert.Equal("70.0", Purse(user));
            Assert.Equal("150", browser.Text("lblMaxMoney"));
            Assert.Contains("<td>" + user + "</td><td>150</td>", browser.Html);
            // Both bids are listed, and the higher one is shown as the highest.
            Assert.Equal("2", browser.Text("Allnum"));
        }

        [Fact]
        public void ShortPurseIsRefused()
        {
            string group = site.NewProduct("Proname, Colonel, ColonelMoney, CautionMoney", "'g', 1, 50, 20");
            string auction = site.NewProduct("Proname, Colonel, ColonelMoney, CautionMoney", "'a', 2, 100, 30");
            // 25 covers neither the group-buy deposit of 2 × 20 = 40 nor the auction deposit of
            // 30. Both are refused, nothing is taken, and no ShopCompete row is written.
            string user = site.NewUser(25);
            var browser = new Client().Login(user).Get("/Store/BuildupShop.aspx?id=" + group).Post("txtNum", "2", "Button1", "参加团购");
            Assert.Contains("alert('你的资金余额不够支付这次竞拍的保证金！请先充值！谢谢！')", browser.Html);
            browser.Get("/Store/CompeteShop.aspx?id=" + auction).Post("txtMoney", "120", "Button1", "出价");
            Assert.Contains("alert('你的资金余额不够支付这次竞拍的保证金！请先充值！谢谢！')", browser.Html);
            Assert.Equal("25.0", Purse(user));
            Assert.Equal("0", site.Sql("SELECT COUNT(*) FROM ShopCompete WHERE ProID IN (" + group + "," + auction + ")"));
        }

        [Fact]
        public void BidNotAboveTheHighestIsRefused()
        {
            string id = site.NewProduct("Proname, Colonel, ColonelMoney, CautionMoney", "'a', 2, 100, 30");
            string user = site.NewUser(100);
            // With no bids yet, 90 is refused against ColonelMoney 100, and so is 1OO, which is
            // written with letters and is not a number.
            var browser = new Client().Login(user).Get("/Store/CompeteShop.aspx?id=" + id).Post("txtMoney", "90", "Button1", "出价");
            Assert.Contains("alert('你的价格低于最高竞拍价！是无效价格！请重新输入竞拍价格！')", browser.Html);
            browser.Get("/Store/CompeteShop.aspx?id=" + id).Post("txtMoney", "1OO", "Button1", "出价");
            Assert.Contains("alert('你的价格低于最高竞拍价！是无效价格！请重新输入竞拍价格！')", browser.Html);
            Assert.Equal("100.0", Purse(user));
            browser.Get("/Store/CompeteShop.aspx?id=" + id).Post("txtMoney", "120", "Button1", "出价");
            // A second bid equal to the highest, 120, is refused too, so only one row of 120 is
            // stored.
            browser.Get("/Store/CompeteShop.aspx?id=" + id).Post("txtMoney", "120", "Button1", "出价");
            Assert.Contains("alert('你的价格低于最高竞拍价！是无效价格！请重新输入竞拍价格！')", browser.Html);
            Assert.Equal("120.0", site.Sql("SELECT group_concat(PMoney) FROM ShopCompete WHERE ProID=" + id));
        }

        [Fact]
        public void EndedGroupBuyAndAuctionAreClosed()
        {
            var browser = new Client().Login(site.NewUser(100));
            // ColoneState 3 marks the group buy as ended; the page says so and disables the
            // button.
            browser.Get("/Store/BuildupShop.aspx?id=" + site.NewProduct("Proname, Colonel, ColoneState", "'g', 1, 3"));
            Assert.Contains("该商品的团购时间已经结束", browser.Text("Label1"));
            Assert.Contains("disabled=\"disabled\" id=\"Button1\"", browser.Html);
            // A ColonelTime 25 hours in the past makes the auction count as ended.
            browser.Get("/Store/CompeteShop.aspx?id=" + site.NewProduct("Proname, Colonel, ColonelTime", "'a', 2, datetime('now', 'localtime', '-25 hours')"));
            Assert.Contains("该商品的竞拍时间已经结束", browser.Text("Label1"));
            Assert.Contains("disabled=\"disabled\" id=\"Button1\"", browser.Html);
        }
    }
}
