/*
 * Fetches a content model row by ID and maps its first row onto M_ModelInfo.
 */
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_Model
    {
        public M_ModelInfo GetModelById(int ModelID)
        {
            return SqlHelper.ToModel<M_ModelInfo>(SqlHelper.Query("SELECT * FROM Model WHERE ModelID=@p0", ModelID));
        }
    }
}
