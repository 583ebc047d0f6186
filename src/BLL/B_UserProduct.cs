/*
 * Reads and updates product rows in UserProduct, and GetproductByid builds on GetProductByUid.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_UserProduct
    {
        /// <summary>
        /// 按商品 ID 取商品行
        /// </summary>
        public DataTable GetProductByUid(int ID)
        {
            return SqlHelper.Query("SELECT * FROM UserProduct WHERE ID=@p0", ID);
        }

        /// <summary>
        /// 按商品 ID 取商品；不存在时返回 null
        /// </summary>
        public M_UserProduct GetproductByid(int ID)
        {
            DataTable dt = GetProductByUid(ID);
            // Other lookups here return an empty model when nothing matches, but a missing product
            // gives null.
            return dt.Rows.Count > 0 ? SqlHelper.ToModel<M_UserProduct>(dt) : null;
        }

        public bool ProUpStock(int ID, int Stock)
        {
            // Sets Stock to the given absolute value rather than adjusting it. Returns false when
            // no row has that ID.
            return SqlHelper.Execute("UPDATE UserProduct SET Stock=@p0 WHERE ID=@p1", Stock, ID) > 0;
        }

        public bool UpdatePro(M_UserProduct model)
        {
            // Writes every property except ID, so the model must be fully loaded first. Otherwise
            // unset fields overwrite stored values with defaults.
            return SqlHelper.Update("UserProduct", "ID", model);
        }
    }
}
