/*
 * Shows an auction page for one user product and takes bids on it. Page_Load reads the product id
 * from the query string into ViewState and fills in the product image, starting price, deposit,
 * current highest bid and closing state. It then pages through the product's bid list ten rows at
 * a time. Button1_Click reads the same ViewState id, charges the deposit on a user's first bid,
 * and stores the bid only if it beats the current maximum. getproimg, getUserName and GetM are
 * public formatting helpers.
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
using ZoomLa.Model;
using ZoomLa.BLL;


public partial class Store_CompeteShop : System.Web.UI.Page
{
    B_UserProduct bll = new B_UserProduct();
    B_User buser = new B_User();
    B_UserCartPro Cll = new B_UserCartPro();
    B_UserCart ACl = new B_UserCart();
    B_ShopCompete bsc = new B_ShopCompete();
    protected string ColonelMoney = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        DataSecurity.StartProcessRequest();
        buser.CheckIsLogin();
        // The id query value is required: it is parsed with int.Parse on every load and postback,
        // so it must be present and numeric.
        ViewState["id"]=Request.QueryString["id"];
        string message = Request.QueryString["message"];
        if (!string.IsNullOrEmpty(message))
        {
            // The message comes back through the query string, so it is HTML-encoded before
            // display.
            Label1.Text = HttpUtility.HtmlEncode(message);
        }
        if (int.Parse(ViewState["id"].ToString()) > 0)
        {
            // The product details and bid list are shown only when this lookup by id returns rows;
            // otherwise the page stays empty.
            if (bll.GetProductByUid(int.Parse(ViewState["id"].ToString())).Rows.Count > 0)
            {
                M_UserProduct m_pro = bll.GetproductByid(int.Parse(ViewState["id"].ToString()));

                lblimg.Text = getproimg(m_pro.ID.ToString());
                lblProName.Text = m_pro.Proname;
                lblProState.Text = Math.Round(m_pro.ColonelMoney, 2).ToString();
                ColonelMoney = lblProState.Text;
                lblCautionMoney.Text = Math.Round(m_pro.CautionMoney, 2).ToString();
                DataTable dt = bsc.SelectMaxMoney(ViewState["id"].ToString());
                if (dt.Rows.Count > 0)
                {
                    // The maximum comes from an aggregate that can be DBNull when no bid carries a
                    // price, so that case counts as zero.
                    double m_max = (dt.Rows[0]["PMoney"] is System.DBNull) ? 0 : double.Parse(dt.Rows[0]["PMoney"].ToString());
                    lblMaxMoney.Text = Math.Round(m_max, 2).ToString();
                }
                else
                {
                    lblMaxMoney.Text = "暂时没有竞拍记录";
                }



                DateTime AddTime = m_pro.ColonelTime;
                // Bidding stays open until 23:59:59 after ColonelTime. A ColonelTime at midnight
                // therefore closes at the end of that same day.
                DateTime addtime = AddTime.AddHours(23).AddMinutes(59).AddSeconds(59);
                if (addtime < System.DateTime.Now)
                {
                    Label1.Text = "该商品的竞拍时间已经结束<br/>" + Label1.Text;
                    this.Button1.Enabled = false;
                    this.txtMoney.Enabled = false;
                }
                // The confirm dialog warning about the deposit is attached only for users with no
                // bid on this product yet, which matches when Button1_Click charges the deposit.
                if (this.bsc.SelectUser(buser.GetLogin().UserID.ToString(), ViewState["id"].ToString()).Rows.Count <= 0)
                {
                    Button1.OnClientClick = "return confirm('你确定要参与竞价吗？我们将会从你的账号里扣除竞价保证金！')";
                }

                int pageSize=10;//分页数
                int currentPage=0;//当前页
                int totPageCount=0;
                int prePage=0;
                int NextPage=0;
                int endPage;
                // On a postback from the page dropdown, its form value picks the page. Otherwise
                // the CurrentPage query value does, and a missing value gives 0, which becomes
                // page 1 below.
                if(Request.Form["DropDownList1"] != null)
                {
                currentPage = Convert.ToInt32(Request.Form["DropDownList1"]);
                }
                else
                {
                currentPage = Convert.ToInt32(Request.QueryString["CurrentPage"]);
                }
                if (currentPage<=0)
                {
                currentPage=1;
                }
                DataTable objdt=this.bsc.SelectCompeteList(ViewState["id"].ToString(),"2");
                PagedDataSource objPds=new PagedDataSource();
                objPds.DataSource=objdt.DefaultView;
                objPds.AllowPaging=true;
                objPds.PageSize=pageSize;
                objPds.CurrentPageIndex=currentPage-1;
                this.cartinfo.DataSource=objPds;
                this.cartinfo.DataBind();
                this.Allnum.Text=objdt.DefaultView.Count.ToString();
                // Worked case: 25 bids give PageCount 3. On page 3, NextPage is held at 3 and
                // Downpage is disabled, while prePage is 2 and Nextpage stays enabled. Nextpage
                // carries the previous-page link and Downpage the next-page link.
                totPageCount=objPds.PageCount;
                prePage=currentPage-1;
                NextPage=currentPage+1;
                endPage=totPageCount;
                if (totPageCount<=currentPage)
                {
                NextPage=totPageCount;
                this.Downpage.Enabled=false;
                }
                else
                {
                this.Downpage.Enabled=true;
                }
                if (prePage<=0)
                {
                prePage=0;
                this.Nextpage.Enabled=false;
                }
                else
                {
                this.Nextpage.Enabled=true;
                }
                // The incoming message is carried along in every paging link so that it survives
                // navigation.
                string linkMessage = HttpUtility.UrlEncode(message);
                Toppage.Text="<a href=?Currentpage=0&id="+ViewState["id"]+"&message="+linkMessage+">首页</a>";
                Nextpage.Text="<a href=?Currentpage="+prePage.ToString()+"&&id="+ViewState["id"]+"&message="+linkMessage+">上一页</a>";
                Downpage.Text="<a href=?Currentpage="+NextPage.ToString()+"&id="+ViewState["id"]+"&message="+linkMessage+">下一页</a>";
                Endpage.Text="<a href=?Currentpage="+endPage.ToString()+"&id="+ViewState["id"]+"&message="+linkMessage+">尾页</a>";
                Nowpage.Text=currentPage.ToString();
                this.PageSize.Text=totPageCount.ToString();
                this.pagess.Text=objPds.PageSize.ToString();

                // The dropdown is filled only on first load, because ViewState keeps its items
                // across postbacks.
                if (!this.Page.IsPostBack)
                {
                for(int i=1;i<=totPageCount;i++)
                DropDownList1.Items.Add(i.ToString());
                }
            }
        }
    }

    /// <summary>
    /// Loads the product again by id and returns an img tag. The thumbnail is used only if its
    /// lowercased name contains .gif, .jpg or .png; otherwise a placeholder image is shown.
    /// </summary>
    public string getproimg(string proid)
    {
        int productid = DataConverter.CLng(proid);
        M_UserProduct m_pro = bll.GetproductByid(productid);
        string temp = "";
        string picname = m_pro.Thumbnails;
        if (!string.IsNullOrEmpty(picname)) { picname = picname.ToLower(); }
        if ((!string.IsNullOrEmpty(picname)) && (picname.IndexOf(".gif") > -1 || picname.IndexOf(".jpg") > -1 || picname.IndexOf(".png") > -1))
        {
            temp = "<img src=" + picname + " width=180 height=170>";
        }
        else
            temp = "<img src=../../UploadFiles/nopic.gif  width=180 height=170>";

        return temp;
    }
    public string getUserName(string uid)
    {
        // int.Parse throws when uid is not numeric.
        return buser.GetUserByUserID(int.Parse(uid)).UserName;
    }
    public string GetM(string m)
    {
        // Rounds a numeric string to two decimals, so "3.14159" becomes "3.14".
        return Math.Round(double.Parse(m), 2).ToString();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        M_ShopCompete msc = new M_ShopCompete();
        buser.CheckIsLogin();
        M_UserProduct m_pro = bll.GetproductByid(int.Parse(ViewState["id"].ToString()));
        M_UserInfo m_user = buser.GetLogin();
        double deposit = 0;
        // The deposit is charged only on a user's first bid for this product and only if the purse
        // covers it. deposit stays 0 for later bids, so the refund below has no effect for them.
        if (this.bsc.SelectUser(buser.GetLogin().UserID.ToString(), ViewState["id"].ToString()).Rows.Count <= 0)
        {
            if (m_user.Purse >= DataConverter.CDouble(m_pro.CautionMoney))
                buser.MinusPurse(m_user.UserID, deposit = DataConverter.CDouble(m_pro.CautionMoney));
            else
            {
                Response.Write("<script>alert('你的资金余额不够支付这次竞拍的保证金！请先充值！谢谢！');location.href='CompeteShop.aspx?id="+ViewState["id"]+"'</script>");
                return;
            }
               
        }
        DataTable dt = bsc.SelectMaxMoney(ViewState["id"].ToString());
        double m_max = 0;
        if (dt.Rows.Count > 0)
        {
            m_max = DataConverter.CDouble(dt.Rows[0]["PMoney"].ToString());
        }
        // A bid is accepted only if, rounded to two decimals, it is strictly above the current
        // maximum and at least the starting price. With a maximum of 100 and a start of 50, a bid
        // of 100.004 rounds to 100.00 and is rejected.
        if (Math.Round(m_max, 2) < Math.Round(DataConverter.CDouble(this.txtMoney.Text), 2) && Math.Round(DataConverter.CDecimal(this.txtMoney.Text), 2) >= Math.Round(m_pro.ColonelMoney, 2))
        {
            msc.AddTime = System.DateTime.Now;
            msc.PMoney =Math.Round(double.Parse(this.txtMoney.Text),2);
            msc.ProID = int.Parse(ViewState["id"].ToString());
            msc.UserID = m_user.UserID;
            msc.ShopType = 2;
            msc.ShopNum = 1;
            this.bsc.GetInsert(msc);
            // The client-side redirect reloads the page with a GET, which shows the new bid and
            // avoids resubmitting the form.
            Response.Write("<script>location.href='CompeteShop.aspx?id=" + ViewState["id"] + "'</script>");
        }
        else
        {
            buser.MinusPurse(m_user.UserID, -deposit);//无效出价退还本次扣除的保证金
            Fun.MessBox("你的价格低于最高竞拍价！是无效价格！请重新输入竞拍价格！",this.Page);
        }
    }
}
