namespace ZoomLa.BLL
{
    /// <summary>
    /// 评论（页面只创建此类）
    /// </summary>
    public class B_Comment
    {
    }
}
