/*
 * Builds a new SiteOption on every access from the appSettings keys TemplateDir and
 * FixedServiceFee. A missing key leaves that property null.
 */
using System.Configuration;

namespace ZoomLa.Components
{
    /// <summary>
    /// 站点设置，读自 Web.config 的 appSettings
    /// </summary>
    public static class SiteConfig
    {
        public static SiteOption SiteOption
        {
            get { return new SiteOption { TemplateDir = ConfigurationManager.AppSettings["TemplateDir"], FixedServiceFee = ConfigurationManager.AppSettings["FixedServiceFee"] }; }
        }
    }
}
