namespace ZoomLa.BLL
{
    /// <summary>
    /// 内容（页面只创建此类）
    /// </summary>
    public class B_Content
    {
    }
}
