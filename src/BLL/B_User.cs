/*
 * Resolves the signed-in user from the ASP.NET authentication identity and loads rows from Users.
 * GetLogin feeds CheckLogin, which in turn feeds CheckIsLogin. The remaining methods look up users
 * by ID or name, or debit Purse.
 */
using System.Web;
using ZoomLa.Common;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    public class B_User
    {
        /// <summary>
        /// 未登录时转到登录页，登录后返回本页
        /// </summary>
        public void CheckIsLogin()
        {
            if (!CheckLogin())
            {
                // RawUrl is URL-encoded so that its own ? and & characters stay inside the
                // ReturnUrl value.
                HttpContext.Current.Response.Redirect("/User/login.aspx?ReturnUrl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.RawUrl));
            }
        }

        public bool CheckLogin()
        {
            // An empty model has UserID 0. So both unauthenticated requests and identities with no
            // Users row count as not logged in.
            return GetLogin().UserID > 0;
        }

        /// <summary>
        /// 当前登录用户；未登录时返回空模型
        /// </summary>
        public M_UserInfo GetLogin()
        {
            HttpRequest request = HttpContext.Current.Request;
            return request.IsAuthenticated ? GetUserByName(HttpContext.Current.User.Identity.Name) : new M_UserInfo();
        }

        public M_UserInfo GetUserByUserID(int UserID)
        {
            return SqlHelper.ToModel<M_UserInfo>(SqlHelper.Query("SELECT * FROM Users WHERE UserID=@p0", UserID));
        }

        public M_UserInfo GetUserByName(string UserName)
        {
            return SqlHelper.ToModel<M_UserInfo>(SqlHelper.Query("SELECT * FROM Users WHERE UserName=@p0", UserName));
        }

        public M_Uinfo GetUserBaseByuserid(int UserID)
        {
            // Reads the same Users row as GetUserByUserID but maps it onto M_Uinfo, which only
            // takes Mobile.
            return SqlHelper.ToModel<M_Uinfo>(SqlHelper.Query("SELECT * FROM Users WHERE UserID=@p0", UserID));
        }

        /// <summary>
        /// 从用户资金中扣除
        /// </summary>
        public bool MinusPurse(int UserID, double money)
        {
            // The subtraction runs in SQL on the stored value. True means a row with that UserID
            // was changed.
            return SqlHelper.Execute("UPDATE Users SET Purse=Purse-@p0 WHERE UserID=@p1", money, UserID) > 0;
        }
    }
}
