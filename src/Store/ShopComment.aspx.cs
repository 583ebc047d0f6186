/*
 * Lists the comments stored for one item and lets a signed-in user add one. On first load,
 * Page_Load reads ID and ComType from the query string, shows an error message when ID is not
 * positive, and then binds the matching comments. The submit handler builds a comment from the
 * user's name, title, text and score, links it to a product, user or order according to ComType,
 * saves it and rebinds the list. GetPK turns a stored score into a label for the list template.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using System.Net.Mail;
using ZoomLa.Common;
using ZoomLa.BLL;
using ZoomLa.Model;

public partial class Store_ShopComment : System.Web.UI.Page
{

    #region 实例化类
    B_Content bll = new B_Content();
    B_Comment bcomment = new B_Comment();
    B_User buser = new B_User();
    B_ShopCommentary scbll = new B_ShopCommentary();
    #endregion
    private int m_type;
    private int m_ItemID;
    private string m_Title;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            m_ItemID = String.IsNullOrEmpty(Request.QueryString["ID"]) ? 0 : DataConverter.CLng(Request.QueryString["ID"]);
            m_type = Convert.ToInt32(Request.QueryString["ComType"]);
            if (m_ItemID <= 0)
            {
                ZoomLa.Common.function.WriteErrMsg("ComType传递参数错误!调用方法：ShopComment.aspx?id=参数ID&ComType=调用类型<li>[ComType]参数说明: 0-商品评论 1-用户评论 2-交易评论");
            }

            RepBind();
        }
    }


    #region 列表绑定

    private void RepBind()
    {
        m_ItemID = String.IsNullOrEmpty(Request.QueryString["ID"]) ? 0 : DataConverter.CLng(Request.QueryString["ID"]);
        m_type = Convert.ToInt32(Request.QueryString["ComType"]);
        DataTable dt = scbll.GetShopCommentaryByTypeAndID(m_type, m_ItemID);
        Label1.Text = dt.Rows.Count.ToString();

        Repeater1.DataSource = dt;
        Repeater1.DataBind();
    }
    #endregion
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            m_ItemID = String.IsNullOrEmpty(Request.QueryString["ID"]) ? 0 : DataConverter.CLng(Request.QueryString["ID"]);
            m_type = Convert.ToInt32(Request.QueryString["ComType"]);
            string UserName = buser.GetLogin().UserName;
            M_ShopCommentary model = new M_ShopCommentary();
            model.ID = 0;
            model.Storeid = m_ItemID;
            model.ProName = "";
            model.Addtime = DateTime.Now;
            model.ComContent = "";
            model.Comid = 0;
            model.ComOption = 0;
            model.Comtitle = "";
            model.ComType = m_type;
            model.ComUser = "";
            model.COrderid = 0;
            model.CUserid = 0;
            model.Istopic = true;
            model.Istrue = true;
            model.Proid = 0;
            model.Putip = Request.ServerVariables["REMOTE_ADDR"].ToString();

            model.ComUser = UserName;
            model.Comtitle = txttitle.Text;
            model.ComContent = TxtContents.Text;
            model.ComOption = Convert.ToInt32(DDLScore.Text);
            model.Addtime = DateTime.Now;
            model.Istopic = true;
            model.Istrue = true;
            model.Putip = Request.ServerVariables["REMOTE_ADDR"].ToString();

            switch (m_type)
            {
                case 0://商品评论
                    model.Proid = m_ItemID;

                    break;
                case 1://用户评论
                    model.CUserid = m_ItemID;

                    break;
                case 2://交易记录评论
                    model.COrderid = m_ItemID;

                    break;
            }

            scbll.AddShopCommentary(model);

            Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert(\"评论添加成功\")</script>");
            RepBind();
        }
    }
    public string GetPK(string pk)
    {
        switch (pk)
        {
            case "1":
                return "好评";
            case "2":
                return "中评";
            case "3":
                return "差评";
            default:
                return "无";

        }

    }
}
