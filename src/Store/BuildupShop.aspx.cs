/*
 * Shows one product's buy-in details and a paged list of its compete entries, and lets the
 * logged-in user join with a quantity paid for from their purse. Page_Load reads the product id
 * from the query string into ViewState, where Button1_Click finds it again on postback. The list
 * pages through a PagedDataSource of 10 rows, and the page number travels through the
 * DropDownList1 post value or the CurrentPage query value. Joining deducts the deposit, inserts an
 * M_ShopCompete record, raises the product's ColonelNowNum and redirects back to the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.Common;
using ZoomLa.BLL;

public partial class Store_BuildupShop : System.Web.UI.Page
{
    protected B_UserProduct bll = new B_UserProduct();
    protected B_User buser = new B_User();
    protected B_UserCartPro Cll = new B_UserCartPro();
    protected B_UserCart ACl = new B_UserCart();
    protected B_ShopCompete bsc = new B_ShopCompete();
    /// <summary>
    /// Holds the rounded ColonelMoney text so that page markup can read it after Page_Load.
    /// </summary>
    protected string ColonelMoney = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        DataSecurity.StartProcessRequest();
        buser.CheckIsLogin();
        ViewState["id"] = Request.QueryString["id"];
        string Message = Request.QueryString["message"];

        if (!string.IsNullOrEmpty(Message))
        {
            Label1.Text = HttpUtility.HtmlEncode(Message);
        }

        if (int.Parse(ViewState["id"].ToString()) > 0)
        {
            // Product details and the list render only when GetProductByUid returns at least one
            // row. Otherwise every label keeps its default.
            if (bll.GetProductByUid(int.Parse(ViewState["id"].ToString())).Rows.Count > 0)
            {
                #region 团购信息

                ZoomLa.Model.M_UserProduct info = bll.GetproductByid(int.Parse(ViewState["id"].ToString()));

                lblimg.Text = getproimg(info.ID.ToString());
                lblProName.Text = info.Proname;
                lblProMoney.Text = Math.Round(info.ColonelMoney, 2).ToString();
                ColonelMoney = lblProMoney.Text;
                lblBuildupMoney.Text = Math.Round(info.CautionMoney, 2).ToString();
                lblnum.Text = info.ColonelNum != 0 ? info.ColonelNum.ToString() : "0";
                lblParticipatenum.Text = info.ColonelNowNum != 0 ? info.ColonelNowNum.ToString() : "0";

                // A ColoneState of 3 disables joining and puts a notice in front of any passed-in
                // message.
                if (info.ColoneState == 3)
                {
                    Label1.Text = "该商品的团购时间已经结束<br/>" + Label1.Text;
                    Button1.Enabled = false;
                    txtNum.Enabled = false;
                }

                #endregion

                #region 参团列表

                int CurrentPage;
                // A posted DropDownList1 choice wins over the query string. A missing or zero
                // query value gives 0, and the clamp below turns it into page 1. That is why the
                // first-page link can pass Currentpage=0.
                if (Request.Form["DropDownList1"] != null)
                {
                    CurrentPage = Convert.ToInt32(Request.Form["DropDownList1"]);
                }
                else
                {
                    CurrentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
                }
                if (CurrentPage <= 0)
                    CurrentPage = 1;

                DataTable list = bsc.SelectCompeteList(ViewState["id"].ToString(),"1");
                PagedDataSource objPds1 = new PagedDataSource();
                objPds1.DataSource = list.DefaultView;
                objPds1.AllowPaging = true;
                objPds1.PageSize = 10;
                objPds1.CurrentPageIndex = CurrentPage - 1;
                cartinfo.DataSource = objPds1;
                cartinfo.DataBind();

                this.Allnum.Text = list.DefaultView.Count.ToString();

                // Example with 23 rows: PageCount is 3. On page 3 the next target is clamped to 3
                // and Downpage is disabled. On page 1 the previous target becomes 0 and Nextpage
                // is disabled.
                int showdownpage = objPds1.PageCount;

                int showprevpage = CurrentPage - 1;
                int showotherpage = CurrentPage + 1;

                int showlastpage = showdownpage;
                if (showdownpage <= CurrentPage)
                {
                    showotherpage = showdownpage;
                    // Downpage carries the forward link and Nextpage the backward one, as set in
                    // the link texts below.
                    Downpage.Enabled = false;
                }
                else
                    Downpage.Enabled = true;
                if (showprevpage <= 0)
                {
                    showprevpage = 0;
                    Nextpage.Enabled = false;
                }
                else
                    Nextpage.Enabled = true;
                string linkMessage = HttpUtility.UrlEncode(Message);
                Toppage.Text = "<a href=?Currentpage=0&id=" + ViewState["id"] + "&message=" + linkMessage + ">首页</a>";
                Nextpage.Text = "<a href=?Currentpage=" + showprevpage.ToString() + "&&id=" + ViewState["id"] + "&message=" + linkMessage + ">上一页</a>";
                Downpage.Text = "<a href=?Currentpage=" + showotherpage.ToString() + "&id=" + ViewState["id"] + "&message=" + linkMessage + ">下一页</a>";
                Endpage.Text = "<a href=?Currentpage=" + showlastpage.ToString() + "&id=" + ViewState["id"] + "&message=" + linkMessage + ">尾页</a>";

                Nowpage.Text = CurrentPage.ToString();
                PageSize.Text = showdownpage.ToString();
                pagess.Text = objPds1.PageSize.ToString();

                // Items are added only on the first request. On postback the list keeps its items
                // from view state, so adding them again would repeat every page number.
                if (!(this.Page.IsPostBack))
                {
                    for (int i = 1; i <= showdownpage; i++)
                    {
                        DropDownList1.Items.Add(i.ToString());
                    }
                }
                #endregion
            }
        }
    }

    /// <summary>
    /// The thumbnail path is lowercased and used only if it contains .gif, .jpg or .png. Any other
    /// path, or an empty one, falls back to nopic.gif, and both cases render at 180×170.
    /// </summary>
    public string getproimg(string proid)
    {

        int id = DataConverter.CLng(proid);
        ZoomLa.Model.M_UserProduct Pro = bll.GetproductByid(id);
        string Thumbnails = "";
        string img = Pro.Thumbnails;
        if (!string.IsNullOrEmpty(img))
        {
            img = img.ToLower();
        }
        if ((!string.IsNullOrEmpty(img)) && (img.IndexOf(".gif") > -1 || img.IndexOf(".jpg") > -1 || img.IndexOf(".png") > -1))
        {
            Thumbnails = "<img src=" + img + " width=180 height=170>";
        }
        else
        {
            Thumbnails = "<img src=../../UploadFiles/nopic.gif  width=180 height=170>";
        }
        return Thumbnails;
    }
    /// <summary>
    /// Looks up the user by numeric id and returns the name. A non-numeric uid makes int.Parse
    /// throw.
    /// </summary>
    public string getUserName(string uid)
    {
        ZoomLa.Model.M_UserInfo bf = buser.GetUserByUserID(int.Parse(uid));
        return bf.UserName;
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        ZoomLa.Model.M_ShopCompete info = new ZoomLa.Model.M_ShopCompete();
        buser.CheckIsLogin();

        ZoomLa.Model.M_UserProduct yinfo = bll.GetproductByid(int.Parse(ViewState["id"].ToString()));
        ZoomLa.Model.M_UserInfo uinfo = buser.GetLogin();
        // The quantity must be positive before any money moves.
        if (int.Parse(txtNum.Text) <= 0)
        {
            Response.Write("<script>alert('参团数量必须大于0！');location.href='BuildupShop.aspx?id=" + ViewState["id"] + "'</script>");
            return;
        }
        // The deposit is CautionMoney times the quantity. For example, 25.5 × 4 = 102 is deducted
        // only if Purse is at least 102.
        if (uinfo.Purse >= DataConverter.CDouble(yinfo.CautionMoney) * int.Parse(txtNum.Text))
        {
            buser.MinusPurse(uinfo.UserID, DataConverter.CDouble(yinfo.CautionMoney) * int.Parse(txtNum.Text));
        }
        else
        {

            Response.Write("<script>alert('你的资金余额不够支付这次竞拍的保证金！请先充值！谢谢！');location.href='BuildupShop.aspx?id=" + ViewState["id"] + "'</script>");
            return;
        }

        info.AddTime = DateTime.Now;
        // Each entry records the product's ColonelMoney rounded to 2 places as its price, with
        // ShopType 1.
        info.PMoney = Math.Round(double.Parse(yinfo.ColonelMoney.ToString()), 2);
        info.ProID = int.Parse(ViewState["id"].ToString());
        info.UserID = uinfo.UserID;
        info.ShopType = 1;
        info.ShopNum = int.Parse(txtNum.Text);
        bsc.GetInsert(info);
        // The product count grows by the quantity just inserted, and the product is saved so that
        // the next load shows the new participant number.
        yinfo.ColonelNowNum = yinfo.ColonelNowNum + info.ShopNum;
        bll.UpdatePro(yinfo);

        // A script redirect reloads the page with the same id, so Page_Load rebuilds the labels
        // and the list.
        Response.Write("<script>location.href='BuildupShop.aspx?id=" + ViewState["id"] + "'</script>");
    }
}
