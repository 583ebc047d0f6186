namespace ZoomLa.BLL
{
    /// <summary>
    /// 模型字段（页面只创建此类）
    /// </summary>
    public class B_ModelField
    {
    }
}
