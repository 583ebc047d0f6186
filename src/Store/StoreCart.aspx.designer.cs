//------------------------------------------------------------------------------
// 页面控件声明（与 StoreCart.aspx 中的控件对应）
//------------------------------------------------------------------------------

public partial class StoreCart
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Label Label1;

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

    protected global::System.Web.UI.WebControls.Label alljiage;

    protected global::System.Web.UI.WebControls.Button Button1;
}
