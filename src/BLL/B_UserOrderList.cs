/*
 * Inserts orders and finds them by order number. Every M_UserOrderList property except id is
 * written on insert.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_UserOrderList
    {
        public bool Add(M_UserOrderList model)
        {
            return SqlHelper.Insert("UserOrderList", "id", model);
        }

        public DataTable GetOrderbyOrderNo(string OrderNo)
        {
            return SqlHelper.Query("SELECT * FROM UserOrderList WHERE OrderNo=@p0", OrderNo);
        }
    }
}
