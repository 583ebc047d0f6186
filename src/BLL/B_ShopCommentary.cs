/*
 * Reads and adds store comments in the ShopCommentary table.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_ShopCommentary
    {
        public DataTable GetShopCommentaryByTypeAndID(int ComType, int ID)
        {
            // The ID argument is matched against Storeid, not against a comment's own ID.
            return SqlHelper.Query("SELECT * FROM ShopCommentary WHERE ComType=@p0 AND Storeid=@p1 ORDER BY ID", ComType, ID);
        }

        public bool AddShopCommentary(M_ShopCommentary model)
        {
            // ID is left out of the insert; every other M_ShopCommentary property becomes a
            // column.
            return SqlHelper.Insert("ShopCommentary", "ID", model);
        }
    }
}
