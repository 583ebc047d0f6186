/*
 * Lists the delivery method rows that belong to one user as a DataTable, ordered by ID.
 */
using System.Data;
using ZoomLa.Common;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 送货方式
    /// </summary>
    public class B_S_FloGoods
    {
        public DataTable GetSelects(int UserID)
        {
            return SqlHelper.Query("SELECT * FROM S_FloGoods WHERE UserID=@p0 ORDER BY ID", UserID);
        }
    }
}
