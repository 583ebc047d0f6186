//------------------------------------------------------------------------------
// 页面控件声明（与 ShopComment.aspx 中的控件对应）
//------------------------------------------------------------------------------

public partial class Store_ShopComment
{
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    protected global::System.Web.UI.WebControls.Label Label1;

    protected global::System.Web.UI.WebControls.Repeater Repeater1;

    protected global::System.Web.UI.WebControls.TextBox txttitle;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

    protected global::System.Web.UI.WebControls.TextBox TxtContents;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

    protected global::System.Web.UI.WebControls.DropDownList DDLScore;

    protected global::System.Web.UI.WebControls.Button Button1;
}
