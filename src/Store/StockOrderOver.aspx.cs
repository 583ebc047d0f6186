/*
 * Confirms a submitted store order. Every request requires a login and shows the order number
 * taken from the OrderCode query value. Button1 sends the user to the online payment page for that
 * order.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.Common;
using ZoomLa.BLL;

public class StockOrderOver : System.Web.UI.Page
{
    protected Label Label1;
    protected Button Button1;
    protected Button Button2;
    protected HtmlForm form1;
    B_User buser = new B_User();
    protected string OrderCode;
    protected void Page_Load(object sender, EventArgs e)
    {
        DataSecurity.StartProcessRequest();
        buser.CheckIsLogin();  
        // This runs on every request, postbacks included, so Button1_Click still has the order
        // code when it builds the payment URL.
        OrderCode = DataSecurity.FilterBadChar(Request.QueryString["OrderCode"]);
        Label1.Text = "您的订单号码是：" + OrderCode + "<br />恭喜,您的订单已经提交成功,我们将安排相关产品寄送与联系事宜";
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        Response.Redirect("/PayOnline/StoreOrderpay.aspx?OrderCode="+OrderCode);
    }
}
