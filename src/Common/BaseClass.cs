/*
 * Wraps HttpUtility.HtmlEncode, so <, >, & and quotes come back as HTML entities.
 */
using System.Web;

namespace ZoomLa.Common
{
    public static class BaseClass
    {
        public static string Htmlcode(string fString)
        {
            return HttpUtility.HtmlEncode(fString);
        }
    }
}
