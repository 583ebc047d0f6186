/*
 * Custom order fields for each order type. Select_Type lists the field definitions, and
 * GetHtmlOrder renders one form row per definition. UpdateOrderFile stores a complete set of
 * values for one order, replacing any earlier set.
 */
using System.Data;
using System.Text;
using ZoomLa.Common;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 订单的自定义字段
    /// </summary>
    public class B_OrderBaseField
    {
        public DataTable Select_Type(int OrderType)
        {
            // Rows come out ordered by FieldID, so the form rows keep a stable order.
            return SqlHelper.Query("SELECT * FROM OrderBaseField WHERE OrderType=@p0 ORDER BY FieldID", OrderType);
        }

        /// <summary>
        /// 每个字段一行表格：名称与名为 txt_字段名 的输入框
        /// </summary>
        public string GetHtmlOrder(int OrderType)
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataRow dr in Select_Type(OrderType).Rows)
            {
                // FieldAlias becomes the label and FieldName the input name; for example,
                // FieldName Color gives name txt_Color. Both values are inserted as stored.
                sb.Append("<tr class=\"tdbg\">\r\n<td align=\"right\" class=\"tdbgleft\">" + dr["FieldAlias"] + "</td>\r\n<td>"
                    + "<input type=\"text\" name=\"txt_" + dr["FieldName"] + "\" />" + "</td>\r\n</tr>\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 保存订单各字段的值（FieldName、FieldType、FieldValue）
        /// </summary>
        public bool UpdateOrderFile(int OrderID, int OrderType, DataTable values)
        {
            // Earlier values for this order and type are deleted first, so the rows in values
            // become the whole set. An empty table simply clears them.
            SqlHelper.Execute("DELETE FROM OrderFieldValue WHERE OrderID=@p0 AND OrderType=@p1", OrderID, OrderType);
            foreach (DataRow dr in values.Rows)
            {
                SqlHelper.Execute("INSERT INTO OrderFieldValue (OrderID, OrderType, FieldName, FieldType, FieldValue) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    OrderID, OrderType, dr["FieldName"], dr["FieldType"], dr["FieldValue"]);
            }
            // Returns true whenever no exception occurs, whatever the row counts were.
            return true;
        }
    }
}
