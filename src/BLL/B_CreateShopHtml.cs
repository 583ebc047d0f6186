/*
 * Fills the {$ShopUrl/} tag with the fixed store home path and leaves every other tag untouched.
 */
namespace ZoomLa.BLL
{
    /// <summary>
    /// 填写模板中的商城标签
    /// </summary>
    public class B_CreateShopHtml
    {
        /// <summary>
        /// {$ShopUrl/}：商城首页地址
        /// </summary>
        public string CreateShopHtml(string HtmlCode, int NodeID, int UserID)
        {
            return HtmlCode.Replace("{$ShopUrl/}", "/Store/StoreShop.aspx");
        }
    }
}
