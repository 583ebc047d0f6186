namespace ZoomLa.BLL
{
    /// <summary>
    /// 包装（页面只创建此类）
    /// </summary>
    public class B_S_FloPack
    {
    }
}
