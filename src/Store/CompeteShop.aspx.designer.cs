//------------------------------------------------------------------------------
// 页面控件声明（与 CompeteShop.aspx 中的控件对应）
//------------------------------------------------------------------------------

public partial class Store_CompeteShop
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Label lblimg;

    protected global::System.Web.UI.WebControls.Label lblProName;

    protected global::System.Web.UI.WebControls.Label lblProState;

    protected global::System.Web.UI.WebControls.Label lblCautionMoney;

    protected global::System.Web.UI.WebControls.Label lblMaxMoney;

    protected global::System.Web.UI.WebControls.TextBox txtMoney;

    protected global::System.Web.UI.WebControls.Button Button1;

    protected global::System.Web.UI.WebControls.Repeater cartinfo;

    protected global::System.Web.UI.WebControls.Label Allnum;

    protected global::System.Web.UI.WebControls.Label Toppage;

    protected global::System.Web.UI.WebControls.Label Nextpage;

    protected global::System.Web.UI.WebControls.Label Downpage;

    protected global::System.Web.UI.WebControls.Label Endpage;

    protected global::System.Web.UI.WebControls.Label Nowpage;

    protected global::System.Web.UI.WebControls.Label PageSize;

    protected global::System.Web.UI.WebControls.Label pagess;

    protected global::System.Web.UI.WebControls.DropDownList DropDownList1;
}
