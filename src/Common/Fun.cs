/*
 * Shows a browser alert when the page loads by registering a startup script under the key MessBox.
 * The message is JavaScript-string-encoded first.
 */
using System.Web;
using System.Web.UI;

namespace ZoomLa.Common
{
    public static class Fun
    {
        /// <summary>
        /// 在页面上弹出提示框
        /// </summary>
        public static void MessBox(string message, Page page)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "MessBox", "alert('" + HttpUtility.JavaScriptStringEncode(message) + "');", true);
        }
    }
}
