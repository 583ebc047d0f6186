/*
 * Writes a minimal error page and ends the response. The one-argument form links back with
 * history.back().
 */
using System.Web;

namespace ZoomLa.Common
{
    public static class function
    {
        public static void WriteErrMsg(string ErrMsg)
        {
            WriteErrMsg(ErrMsg, "javascript:history.back();");
        }

        /// <summary>
        /// 输出错误信息页，附返回链接，然后结束响应
        /// </summary>
        public static void WriteErrMsg(string ErrMsg, string ReturnUrl)
        {
            HttpResponse response = HttpContext.Current.Response;
            // Clear drops any output buffered so far, so only the error page is sent.
            response.Clear();
            response.Write("<html><head><meta charset=\"utf-8\" /><title>错误信息</title></head><body><h3>错误信息</h3><ul><li>"
                + ErrMsg + "</li></ul><a href=\"" + ReturnUrl + "\">返回</a></body></html>");
            // Response.End stops the request, so code after a WriteErrMsg call does not run.
            response.End();
        }
    }
}
