/*
 * Page class that declares a save button, a form and a generic container; its Page_Load does no
 * work.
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

public class StoreShop : System.Web.UI.Page
{
    protected Button Savebtn;
    protected HtmlForm form;
    protected HtmlGenericControl dic1;
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
