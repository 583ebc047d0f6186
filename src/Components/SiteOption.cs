namespace ZoomLa.Components
{
    public class SiteOption
    {
        public string TemplateDir { get; set; }
    }
}
