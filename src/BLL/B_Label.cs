/*
 * Reads a label row by its name and maps it onto M_Label. With no match, Content stays empty.
 */
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_Label
    {
        /// <summary>
        /// 按名称取标签；没有时返回空模型
        /// </summary>
        public M_Label GetLabelXML(string LabelName)
        {
            return SqlHelper.ToModel<M_Label>(SqlHelper.Query("SELECT * FROM Label WHERE LabelName=@p0", LabelName));
        }
    }
}
