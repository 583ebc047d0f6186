/*
 * Reads, inserts, updates and deletes UserCart rows, looking carts up by cart number or by id.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_UserCart
    {
        /// <summary>
        /// 按购物车编号取购物车
        /// </summary>
        public DataTable FondCartno(string Cartid)
        {
            return SqlHelper.Query("SELECT * FROM UserCart WHERE Cartid=@p0", Cartid);
        }

        public bool Add(M_UserCart model)
        {
            // Insert and Update map every M_UserCart property except id onto the column of the
            // same name.
            return SqlHelper.Insert("UserCart", "id", model);
        }

        public bool Update(M_UserCart model)
        {
            return SqlHelper.Update("UserCart", "id", model);
        }

        public M_UserCart GetCartByid(int id)
        {
            return SqlHelper.ToModel<M_UserCart>(SqlHelper.Query("SELECT * FROM UserCart WHERE id=@p0", id));
        }

        public bool DeleteByID(int id)
        {
            // Returns false when no row had that id.
            return SqlHelper.Execute("DELETE FROM UserCart WHERE id=@p0", id) > 0;
        }
    }
}
