/*
 * Runs three end-to-end checks against the shared site: an anonymous cart visit goes through
 * sign-in and back, a signed-in user sees the order number, and a query string holding SQL text is
 * stopped.
 */
using Xunit;

namespace Store.Tests
{
    [Collection("site")]
    public class BuildTests
    {
        readonly Site site;
        public BuildTests(Site site) { this.site = site; }

        [Fact]
        public void AnonymousVisitorIsSentToSignInAndBack()
        {
            var browser = new Client().Get("/Store/StoreCart.aspx");
            Assert.Contains("/User/login.aspx?ReturnUrl=", browser.Url);
            // Posts the login form from the redirected page, so its ReturnUrl brings the browser
            // back to the cart.
            browser.Post("UserName", site.NewUser(), "UserPwd", "pw", "Login", "登录");
            Assert.EndsWith("/Store/StoreCart.aspx", browser.Url);
        }

        [Fact]
        public void SignedInUserSeesOrderNumber()
        {
            var browser = new Client().Login(site.NewUser()).Get("/Store/StockOrderOver.aspx?OrderCode=DD1");
            Assert.Contains("您的订单号码是：DD1", browser.Text("Label1"));
        }

        [Fact]
        public void QueryWithSqlInjectionIsStopped()
        {
            var browser = new Client().Login(site.NewUser()).Get("/Store/StockOrderOver.aspx?OrderCode=DD1%27%20union%20select%201");
            Assert.Contains("您提交的参数中含有非法字符", browser.Html);
            Assert.DoesNotContain("Label1", browser.Html);
        }
    }
}
