/*
 * Holds the template directory and the fixed service fee as strings, exactly as read from config.
 */
namespace ZoomLa.Components
{
    public class SiteOption
    {
        public string TemplateDir { get; set; }
        /// <summary>订单“定点服务”加收的费用</summary>
        public string FixedServiceFee { get; set; }
    }
}
