/*
 * Manages product lines in a cart (UserCartPro). It finds a product in a cart, adds, updates,
 * lists and deletes lines, and attaches all lines of a cart to an order.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_UserCartPro
    {
        /// <summary>
        /// 购物车中某商品的记录；没有时返回空模型
        /// </summary>
        public M_UserCartPro GetSelect(int ProID, int CartID)
        {
            // With no match, the returned model has id 0.
            return SqlHelper.ToModel<M_UserCartPro>(SqlHelper.Query("SELECT * FROM UserCartPro WHERE ProID=@p0 AND CartID=@p1", ProID, CartID));
        }

        public bool Add(M_UserCartPro model)
        {
            return SqlHelper.Insert("UserCartPro", "id", model);
        }

        public bool Update(M_UserCartPro model)
        {
            // Writes every M_UserCartPro property except id. Orderid is not among them, so Update
            // never changes it.
            return SqlHelper.Update("UserCartPro", "id", model);
        }

        public DataTable GetCartProCartID(int CartID)
        {
            return SqlHelper.Query("SELECT * FROM UserCartPro WHERE CartID=@p0 ORDER BY id", CartID);
        }

        public M_UserCartPro GetCartProByid(int id)
        {
            return SqlHelper.ToModel<M_UserCartPro>(SqlHelper.Query("SELECT * FROM UserCartPro WHERE id=@p0", id));
        }

        public bool DeleteByID(int id)
        {
            return SqlHelper.Execute("DELETE FROM UserCartPro WHERE id=@p0", id) > 0;
        }

        /// <summary>
        /// 把购物车中的商品记到订单下
        /// </summary>
        public bool UpCartProorcode(int Orderid, int CartID)
        {
            // Sets Orderid on every line of the cart in one statement. Returns false when the cart
            // has no lines.
            return SqlHelper.Execute("UPDATE UserCartPro SET Orderid=@p0 WHERE CartID=@p1", Orderid, CartID) > 0;
        }
    }
}
