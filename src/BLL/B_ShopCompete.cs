/*
 * Queries and inserts group-buy and auction rows in ShopCompete. The string IDs pass through
 * DataConverter.CLng, so text that is not a number queries with 0.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 团购（ShopType 1）与竞拍（ShopType 2）记录
    /// </summary>
    public class B_ShopCompete
    {
        public DataTable SelectCompeteList(string ProID, string ShopType)
        {
            return SqlHelper.Query("SELECT * FROM ShopCompete WHERE ProID=@p0 AND ShopType=@p1 ORDER BY ID DESC", DataConverter.CLng(ProID), DataConverter.CLng(ShopType));
        }

        /// <summary>
        /// 最高出价；没有出价时不返回行
        /// </summary>
        public DataTable SelectMaxMoney(string ProID)
        {
            // Rows are sorted from highest to lowest and cut to one. So when Rows.Count is 1,
            // Rows[0]["PMoney"] is the top bid.
            return SqlHelper.Query("SELECT PMoney FROM ShopCompete WHERE ProID=@p0 AND ShopType=2 ORDER BY PMoney DESC LIMIT 1", DataConverter.CLng(ProID));
        }

        /// <summary>
        /// 用户对该商品的出价
        /// </summary>
        public DataTable SelectUser(string UserID, string ProID)
        {
            // Returns every auction row this user has on the product, not only the latest.
            return SqlHelper.Query("SELECT * FROM ShopCompete WHERE UserID=@p0 AND ProID=@p1 AND ShopType=2", DataConverter.CLng(UserID), DataConverter.CLng(ProID));
        }

        public bool GetInsert(M_ShopCompete model)
        {
            // M_ShopCompete has no ID property, so Insert writes all six properties.
            return SqlHelper.Insert("ShopCompete", "ID", model);
        }
    }
}
