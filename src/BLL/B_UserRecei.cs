/*
 * Reads and inserts users' delivery addresses.
 */
using System.Data;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 用户的收货地址
    /// </summary>
    public class B_UserRecei
    {
        /// <summary>
        /// 用户的地址；isDefault 为 -1 时取全部
        /// </summary>
        public DataTable Select_userID(int UserID, int isDefault)
        {
            // @p1 is bound once and used twice, and -1 turns the isDefault test off. For example,
            // (5,-1) lists all of user 5's addresses, while (5,1) lists only those with isDefault
            // 1.
            return SqlHelper.Query("SELECT * FROM UserRecei WHERE UserID=@p0 AND (@p1=-1 OR isDefault=@p1) ORDER BY ID", UserID, isDefault);
        }

        public M_UserRecei GetSelect(int ID)
        {
            return SqlHelper.ToModel<M_UserRecei>(SqlHelper.Query("SELECT * FROM UserRecei WHERE ID=@p0", ID));
        }

        public bool GetInsert(M_UserRecei model)
        {
            return SqlHelper.Insert("UserRecei", "ID", model);
        }
    }
}
