namespace ZoomLa.BLL
{
    /// <summary>
    /// 送货方式（页面只创建此类）
    /// </summary>
    public class B_Delivier
    {
    }
}
