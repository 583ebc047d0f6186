/*
 * Shows and processes the checkout form for the current user's cart. On first load, Page_Load
 * fills the payment, delivery and saved-address lists, prefills contact fields from the default
 * address, and renders the order-type custom fields; choosing another address refills those
 * fields. Button1_Click checks required custom fields and stock, then writes one order built from
 * the form and from the cart named by the Shopby cookie. It then lowers stock, moves the cart's
 * products onto the order, deletes the cart, stores the custom field values, optionally saves the
 * address, and sends the browser to StockOrderOver with the new order number. GetFriestNode climbs
 * a node's parents to its root.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.Common;
using ZoomLa.BLL;
using ZoomLa.Model;

public class StoreOrder : System.Web.UI.Page
{
    /// <summary>
    /// Root node ID that GetNo sets and GetFriestNode reads right afterwards.
    /// </summary>
    protected int FNodeID;
    protected Label Label1;
    protected TextBox Receiver;
    protected RequiredFieldValidator RequiredFieldValidator7;
    protected DropDownList dddizhi;
    protected TextBox Jiedao;
    protected CheckBox cbAdd;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected TextBox Email;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected DropDownList Payment;
    protected TextBox Invoice;
    protected CheckBox Invoiceneeds;
    protected DropDownList Deliverytime;
    protected TextBox Phone;
    protected RequiredFieldValidator RequiredFieldValidator4;
    protected TextBox ZipCode;
    protected RequiredFieldValidator RequiredFieldValidator5;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected TextBox Mobile;
    protected RequiredFieldValidator RequiredFieldValidator6;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected DropDownList Delivery;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected Literal ModelHtml;
    protected TextBox txtDatas;
    protected HtmlGenericControl DelivDates;
    protected RadioButtonList rblTime;
    protected TextBox txtTimes;
    /// <summary>
    /// Holds the fixed service fee as text; Button1_Click adds it to the order total when the fixed
    /// service option is chosen.
    /// </summary>
    protected HiddenField hf;
    protected HtmlGenericControl DelivTimes;
    protected Button Button1;
    /// <summary>
    /// Carries the PackID query value into the postback, where it becomes the order's packID.
    /// </summary>
    protected HiddenField ddPack;
    protected HtmlForm form1;
    protected B_UserProduct bll = new B_UserProduct();
    protected B_User buser = new B_User();
    protected B_UserCartPro Cll = new B_UserCartPro();
    protected B_UserCart ACl = new B_UserCart();
    protected B_UserOrderList OCl = new B_UserOrderList();
    protected B_PayPlat Pll = new B_PayPlat();
    protected B_Delivier Dll = new B_Delivier();
    protected B_S_FloGoods bsflogoods = new B_S_FloGoods();
    protected B_S_FloPack bsflopack = new B_S_FloPack();
    protected B_UserRecei buserrecei = new B_UserRecei();
    protected B_Model bmodel = new B_Model();
    protected B_ModelField bfield = new B_ModelField();
    protected B_Sensitivity sll = new B_Sensitivity();
    protected B_Node bnode = new B_Node();
    protected B_OrderBaseField borderBaseField = new B_OrderBaseField();
    /// <summary>
    /// Login name, refreshed at the start of every request.
    /// </summary>
    protected string UserName = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        DataSecurity.StartProcessRequest();
        UserName = buser.GetLogin().UserName;
        M_Uinfo muinfo = buser.GetUserBaseByuserid(buser.GetLogin().UserID);
        // The types query value drives both the visibility below and the saved Ordertype: 1 shows
        // the delivery date and time inputs, and any other value hides them.
        int _type = DataConverter.CLng(Request.QueryString["types"]);
        int packid = DataConverter.CLng(Request.QueryString["PackID"]);
        ddPack.Value = packid.ToString();
        hf.Value = ZoomLa.Components.SiteConfig.SiteOption.FixedServiceFee;//定点服务费用由站点设置给出
        // Visibility is set on every request, not only the first, so postbacks keep the layout
        // chosen by the query string.
        if (_type == 1) {//必达 设置时间   
            DelivDates.Visible = true; DelivTimes.Visible = true;
            txtTimes.Visible = true;
        }else{
            DelivDates.Visible = false; txtTimes.Visible = false; DelivTimes.Visible = false;
        } 
        // Lists and prefilled fields are built only on first load; on postback view state keeps
        // them, so the user's edits are not overwritten before Button1_Click reads them.
        if(!IsPostBack)
        {
          Phone.Text = muinfo.Mobile;
          DataTable NewsTable = Pll.GetPayPlatAll();
          DataView yourdefaultview = NewsTable.DefaultView;
          
          // Keeps only the name and ID columns, so in the loop row[0] is the name and row[1] is
          // the ID.
          DataTable dt2=yourdefaultview.ToTable(false, new string[]{"PayPlatName", "PayPlatID"});
          
          System.Collections.Hashtable ht = new System.Collections.Hashtable();
          foreach( DataRow row in dt2.Rows)
          {
              // Keyed by PayPlatID, so Hashtable.Add throws on a repeated ID. The drop-down's
              // order follows hashtable enumeration, not the table's row order.
              ht.Add(row[1].ToString(),row[0].ToString());
          }
          Payment.DataSource = ht;
          // The hashtable yields DictionaryEntry items, so each option's value is the platform ID
          // (Key) and its text is the platform name (Value).
          Payment.DataValueField= "key";
          Payment.DataTextField = "value";
          Payment.DataBind();
          BindDelivery();
          Invoice.Text = "发票开头：\n商品名称：\n发票金额：\n";

          // Runs after Phone was set from the user profile, so a saved address with a usable phone
          // replaces it.
          Binddddizhi();
          
          //绑定下单类型模型
          ModelHtml.Text = borderBaseField.GetHtmlOrder(1).Replace("<tr class=\"tdbg\">\r\n<td align=\"right\" class=\"tdbgleft\">", "<ul><li style='width:150px;text-align:right;'><b>").Replace("<td>", "<li style='width:75%'>").Replace("</td>\r\n</tr>\r\n", "</li></ul>").Replace("</td>", "：</b></li>");
          
         }
     }
    /// <summary>
    /// Fills the delivery drop-down with the user's delivery methods (text GoodsMethod, value ID).
    /// When none come back, the existing items are left as they are.
    /// </summary>
    private void BindDelivery()
    {
        DataTable dt = bsflogoods.GetSelects(buser.GetLogin().UserID);
        if (dt != null && dt.Rows.Count > 0)
        {
            Delivery.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                ListItem li = new ListItem();
                li.Text = dr["GoodsMethod"].ToString();
                li.Value = dr["ID"].ToString();
                Delivery.Items.Add(li);
            }
        }
    }
    /// <summary>
    /// Fills dddizhi with the logged-in user's saved addresses and prefills the receiver fields
    /// from the default one; without a login the list is hidden.
    /// </summary>
    private void Binddddizhi()
    {
        M_UserInfo muserinfo = buser.GetLogin();
        if (muserinfo != null && muserinfo.UserID > 0)
        {
            int defaults = 0;
            dddizhi.Visible = true;
            DataTable Daddress = buserrecei.Select_userID(muserinfo.UserID, -1);
            if (Daddress != null && Daddress.Rows.Count > 0)
            {
                // The first address is the fallback selection. A row whose isDefault is "1"
                // overrides it, and with several such rows the last one wins.
                defaults = DataConverter.CLng(Daddress.Rows[0]["id"].ToString());
                foreach (System.Data.DataRow dr in Daddress.Rows)
                {
                    ListItem li = new ListItem();
                    li.Value = dr["id"].ToString();
                    li.Text = dr["Street"].ToString();
                    if (dr["isDefault"].ToString().Trim() == "1") { defaults = DataConverter.CLng(dr["id"].ToString()); }
                    dddizhi.Items.Add(li);
                                                   
                }
            }
                // With no saved addresses, defaults stays 0. The fields are filled only when
                // GetSelect returns a record with a positive ID.
                M_UserRecei muserreci = buserrecei.GetSelect(defaults);
                if (muserreci != null && muserreci.ID > 0)
                {
                    string[] Po;
                    string Provin;
                    dddizhi.SelectedValue = defaults.ToString();
                    Receiver.Text = muserreci.ReceivName;
                    // Provinces holds province and city separated by a space. For "A B" the street
                    // box becomes "A省B市" plus Street, the format that Address() splits apart
                    // again; with fewer than two parts only Street is shown.
                    Po = muserreci.Provinces.Split(' ');
                    Provin = "";
                    if (Po != null && Po.Length > 1)
                    {
                        Provin = Po[0] + "省" + Po[1] + "市";
                    }
                    Jiedao.Text = Provin + muserreci.Street;
                    Email.Text = muserreci.Email;
                    // A phone that is empty, "-" or "--" counts as missing, and only then is the
                    // address's mobile number shown, so at most one of the two is filled from the
                    // address.
                    if (!string.IsNullOrEmpty(muserreci.phone) && muserreci.phone.Trim() != "--" && muserreci.phone.Trim() != "-") { Phone.Text = muserreci.phone; }
                    else if (!string.IsNullOrEmpty(muserreci.MobileNum)) { Mobile.Text = muserreci.MobileNum; }
                    ZipCode.Text = muserreci.Zipcode;
                    
                }
        }
        else
        {
            dddizhi.Visible = false; 
        }
    }

    /// <summary>
    /// Places the order only when the validators pass, required custom fields are present, the
    /// cookie's cart belongs to the current user, and no checked product is short of stock.
    /// Otherwise it shows a message in Label1.
    /// </summary>
    protected void Button1_Click(object sender, EventArgs e)
    {
        int CountNum = 0;
        string Errs="";
        if (HttpContext.Current.Request.Cookies["Shopby"] == null)
        {
            function.WriteErrMsg("数据处理发生异常");
        }
        // Nothing is written when the page's validators fail.
        if (Page.IsValid == false) { return; }
        // DT holds the order-type custom field definitions; it is used again after the order is
        // saved, to collect their posted values.
        DataTable DT = borderBaseField.Select_Type(1);
        foreach (DataRow row2 in DT.Rows)//必填的自定义字段在保存订单之前检查
        {
            if (DataConverter.CBool(row2["IsNotNull"].ToString()))
            {
                // Posted inputs are named "txt_" plus FieldName. Response.End stops the request at
                // the first empty required field, before any order is written.
                if (string.IsNullOrEmpty(Page.Request.Form["txt_" + (row2["FieldName"].ToString())]) || Page.Request.Form["txt_" + (row2["FieldName"].ToString())] == "")
                {
                    function.WriteErrMsg(row2["FieldAlias"].ToString() + "不能为空!");
                    Response.End();
                }
            }
        }
            M_UserInfo muinfo = buser.GetUserByName(buser.GetLogin().UserName);
            int Userid = muinfo.UserID;
            // The cart number comes from the OrderNo subkey of the Shopby cookie.
            string cartno = HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"];
            DataTable Dt = ACl.FondCartno(cartno);
            // Continues only when the cart exists and its Userid matches the logged-in user;
            // otherwise a no-cart message is shown and the button is disabled.
            if (Dt.Rows.Count > 0 && DataConverter.CLng(Dt.Rows[0]["Userid"]) == Userid)
            {
                int ID = DataConverter.CLng(Dt.Rows[0]["id"]);

                DataTable ProductDt = Cll.GetCartProCartID(ID);
                for (int i = 0; i < ProductDt.Rows.Count; i++)
                {
                    int num = DataConverter.CLng(ProductDt.Rows[i]["Pronum"]);
                    int ProID = DataConverter.CLng(ProductDt.Rows[i]["ProID"]);
                    M_UserProduct model = bll.GetproductByid(ProID);
                    int GroundingSt = model.Allowed;
                    // Only products with JisuanFs 1 and Allowed 0 are checked. With Stock 5 and
                    // Pronum 7, Storeke is -2, so the product counts as short and its name plus
                    // "、" is appended to Errs.
                    if (model.JisuanFs == 1 && GroundingSt == 0)
                    {
                        int Storeke = model.Stock - num;
                        if (Storeke < 0)
                        {
                            CountNum++;
                            Errs = Errs + ProductDt.Rows[i]["Proname"] + "、";
                        }
                    }

                }
                // The order is written only if no checked product is short; otherwise the short
                // names are listed and the button is disabled.
                if (CountNum == 0)
                {
                    int CartID = DataConverter.CLng(Dt.Rows[0]["id"].ToString());
                    double Allmoney = DataConverter.CDouble(Dt.Rows[0]["AllMoney"].ToString());
                    // The order number is "DD" followed by the current time to the millisecond. It
                    // is used right after the insert to find the new order and its ID.
                    string date1 = "DD" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        M_UserOrderList model2 = new M_UserOrderList();
                        model2.id = 0;
                        model2.Receiver = DataSecurity.FilterBadChar(Receiver.Text);
                        model2.Jiedao = DataSecurity.FilterBadChar(Jiedao.Text);
                        model2.Email = DataSecurity.FilterBadChar(Email.Text);
                        // The Text of a list control is its selected value, so Payment stores the
                        // selected PayPlatID and Delivery stores the selected delivery method ID.
                        model2.Payment = DataConverter.CLng(Payment.Text);
                        model2.Invoice = DataSecurity.FilterBadChar(Invoice.Text);
                        model2.ColonelTime = System.DateTime.Now;
                        if (Invoiceneeds.Checked == true)
                        {
                            model2.Invoiceneeds = 1;
                        }
                        else
                        {
                            model2.Invoiceneeds = 0;
                        }
                        model2.Deliverytime = DataConverter.CLng(Deliverytime.Text);
                        model2.Phone = DataSecurity.FilterBadChar(Phone.Text);
                        model2.ZipCode = DataSecurity.FilterBadChar(ZipCode.Text);
                        // Mobile keeps the number converted to an integer, while MobileNum keeps
                        // the raw text.
                        model2.Mobile = DataConverter.CLng(Mobile.Text);
                        model2.MobileNum = Mobile.Text;
                        model2.Delivery = DataConverter.CLng(Delivery.Text);
                        model2.OrderNo = date1;
                        model2.Reuser = DataSecurity.FilterBadChar(Receiver.Text);
                        model2.Rename = buser.GetLogin().UserName;
                        model2.SId = DataConverter.CLng(Request.QueryString["SID"]);
                        model2.Guojia = ""; model2.Shengfen = ""; model2.Chengshi = ""; model2.Diqu = "";
                        model2.Outstock = 0; model2.Ordermessage = ""; model2.Merchandiser = "";
                        // Ordersamount and Specifiedprice both start from the cart's AllMoney;
                        // only Ordersamount can gain the service fee below.
                        model2.Internalrecords = ""; model2.Ordersamount = Allmoney;
                        model2.Receivablesamount = 0; model2.Specifiedprice = Allmoney; model2.Freight = 0; model2.Developedvotes = 0;
                        model2.OrderStatus = 0; model2.Paymentstatus = 0; model2.StateLogistics = 0; model2.Signed = 0; model2.Settle = 0; model2.Aside = 0;
                        model2.Suspended = 0;
                        model2.Ordertype = DataConverter.CLng(Request.QueryString["types"]);
                        model2.packID = DataConverter.CLng(ddPack.Value);
                        model2.AddTime = DateTime.Now;
                        model2.AddUser = buser.GetLogin().UserName;
                        model2.Userid = Userid;
                        model2.ReceiTime = DataConverter.CDate(txtDatas.Text);
                        // Stored as the selected option, then "|", then the time text passed
                        // through BaseClass.Htmlcode.
                        model2.Deveryinfo = rblTime.Text + "|" + BaseClass.Htmlcode(txtTimes.Text);//定点服务时间配置                    
                        // Example: AllMoney 100 and hf.Value "10" give Ordersamount 110, while
                        // Specifiedprice stays 100.
                        if(rblTime.Text=="定点服务")//定点服务费用计算
                        {
                            model2.Ordersamount += DataConverter.CDouble(hf.Value);
                        }
                        if (OCl.Add(model2))
                        {
                            // The order is looked up by its number to learn the ID assigned on
                            // insert. If it is not found, nothing below runs and a failure message
                            // is shown.
                            DataTable NewsTable = OCl.GetOrderbyOrderNo(date1);
                            if (NewsTable.Rows.Count > 0)
                            {
                                int DingID = DataConverter.CLng(NewsTable.Rows[0]["id"]);
                                int CarID = DataConverter.CLng(Dt.Rows[0]["id"]);
                                DataTable SDt = Cll.GetCartProCartID(CarID);
                                for (int i1 = 0; i1 < SDt.Rows.Count; i1++)
                                {
                                    int num = DataConverter.CLng(SDt.Rows[i1]["Pronum"].ToString());
                                    int ProID1 = DataConverter.CLng(SDt.Rows[i1]["ProID"].ToString());
                                    M_UserProduct model3 = bll.GetproductByid(ProID1);
                                    // Every product with JisuanFs 1 gets Stock minus Pronum
                                    // written back, including products with Allowed other than 0
                                    // that the earlier check skipped.
                                    if (model3.JisuanFs == 1)
                                    {
                                        int Storeke = model3.Stock - num;
                                        bll.ProUpStock(ProID1, Storeke);
                                    }

                                }
                                int OrID = DataConverter.CLng(NewsTable.Rows[0]["id"]);
                                // Cart products are pointed at the new order before the cart row
                                // is deleted, so they stay reachable from the order.
                                Cll.UpCartProorcode(OrID, CartID);
                                ACl.DeleteByID(CartID);
                                // Builds a name/type/value table of the posted custom field values
                                // for UpdateOrderFile.
                                DataTable OrderDataTable = new DataTable();
                                DataRow OrderDataRow;
                                DataColumn dcFieldName = new DataColumn("FieldName", System.Type.GetType("System.String"));
                                DataColumn dcFieldType = new DataColumn("FieldType", System.Type.GetType("System.String"));
                                DataColumn dcFieldValue = new DataColumn("FieldValue", System.Type.GetType("System.String"));
                                OrderDataTable.Columns.Add(dcFieldName);
                                OrderDataTable.Columns.Add(dcFieldType);
                                OrderDataTable.Columns.Add(dcFieldValue);
                                if (DT != null && DT.Rows.Count > 0)
                                {
                                  
                                    foreach (DataRow row2 in DT.Rows)
                                    {
                                        if (row2["FieldType"].ToString() == "FileType")
                                        {
                                            // Content is a comma-separated list of key=value
                                            // pairs: the first value is a flag and the second a
                                            // field name. For "x=true,y=Size", an extra row
                                            // ("Size", "FileSize", posted txt_Size) is added
                                            // before the field's own row. The indexing needs at
                                            // least two pairs, each with an equals sign.
                                            string[] OPt = row2["Content"].ToString().Split(',');
                                            bool IsShumu = DataConverter.CBool(OPt[0].Split('=')[1]);
                                            string Shumu = OPt[1].Split('=')[1];
                                            if (IsShumu && Shumu != "")
                                            {
                                                OrderDataRow = OrderDataTable.NewRow();
                                                OrderDataRow[0] = Shumu;
                                                OrderDataRow[1] = "FileSize";
                                                OrderDataRow[2] = Page.Request.Form["txt_" + Shumu];
                                                OrderDataTable.Rows.Add(OrderDataRow);
                                            }
                                        }
                                        // Same Content layout as above, but the extra row is typed
                                        // ThumbField.
                                        if (row2["FieldType"].ToString() == "MultiPicType")
                                        {
                                            string[] OPt = row2["Content"].ToString().Split(',');
                                            bool IsShumu = DataConverter.CBool(OPt[0].Split('=')[1]);
                                            string Shumu = OPt[1].Split('=')[1];
                                            if (IsShumu && Shumu != "")
                                            {
                                                OrderDataRow = OrderDataTable.NewRow();
                                                OrderDataRow[0] = Shumu;
                                                OrderDataRow[1] = "ThumbField";
                                                OrderDataRow[2] = Page.Request.Form["txt_" + Shumu];
                                                OrderDataTable.Rows.Add(OrderDataRow);
                                            }
                                        }
                                        OrderDataRow = OrderDataTable.NewRow();
                                       OrderDataRow[0] = row2["FieldName"].ToString();
                                       string FieldType = row2["FieldType"].ToString();
                                       OrderDataRow[1] = FieldType;
                                        string text = Page.Request.Form["txt_" + row2["FieldName"].ToString()];
                                        // Only the three text types go through the sensitivity
                                        // filter; other types keep the posted value as sent.
                                        if (FieldType == "TextType" || FieldType == "MultipleTextType" || FieldType == "MultipleHtmlType")
                                        {
                                            text = sll.ProcessSen(text);
                                        }
                                        OrderDataRow[2] = text; OrderDataTable.Rows.Add(OrderDataRow);
                                    }
                                }
                                // UpdateOrderFile is called only when at least one field row was
                                // built.
                                if(OrderDataTable!=null && OrderDataTable.Rows.Count> 0)
                                {
                                 borderBaseField.UpdateOrderFile(OrID, 1, OrderDataTable);
                                }
                                // Saves the entered address (when cbAdd is checked) only after the
                                // order, stock, cart and custom fields are all handled.
                                Address();                             
                                     Label1.Text = "提交成功，您的订单ID:" + date1 + "!";
                                     // The browser is sent on by a written script, so the rest of
                                     // this page still renders. StockOrderOver reads OrderCode
                                     // from the query string.
                                     Response.Write("<script language=javascript>location.href='/Store/StockOrderOver.aspx?OrderCode=" + date1 + "';</script>");
                            }
                            else
                            {
                                Label1.Text = "提交失败,原因:购物车内无任何商品!";
                            }
                        }
                        else
                        {
                            Label1.Text = "提交失败,购物车数据信息不完整!";
                        }
            }
            else
            {
               Label1.Text = "提交失败!购物车内包含缺货商品："+Errs+" !无法提交订单!";
               Button1.Enabled = false;
            }

            }
            else
            {
                Label1.Text = "无购物车信息!请把商品加入购物车!";
                Button1.Enabled = false;
            }
       
    }
    /// <summary>
    /// Saves the form's receiver details as a new default address when cbAdd is checked and a user
    /// is logged in. The street box is split back into the Provinces and Street that Binddddizhi
    /// joins: "A省B市C" gives Provinces "A B" and Street "C".
    /// </summary>
    public void Address()
    {
    if (cbAdd.Checked)
        {
        M_UserInfo muserinfo = buser.GetLogin();
        if (muserinfo != null)
        {
        M_UserRecei mur = new M_UserRecei();
        mur.ReceivName = Receiver.Text;
        mur.Email = Email.Text;
        mur.isDefault = 1;
        mur.MobileNum = Mobile.Text;
        mur.phone = Phone.Text;
        if (!string.IsNullOrEmpty(Jiedao.Text))
        {
            mur.Provinces = Jiedao.Text.Split('省')[0];
            if (Jiedao.Text.Split('市') != null && Jiedao.Text.Split('市').Length > 1)//省市
            {
                // The pieces after the first 市 are joined again with 市, so "A省B市C市D" gives Street
                // "C市D".
                for (int i = 1; i < Jiedao.Text.Split('市').Length; i++)
                {
                    mur.Street = (i > 1 ? mur.Street + "市" : "") + Jiedao.Text.Split('市')[i];
                }
                if (Jiedao.Text.Split('市')[0].Split('省') != null && Jiedao.Text.Split('市')[0].Split('省').Length > 1)
                {
                    mur.Provinces = mur.Provinces + " " + Jiedao.Text.Split('市')[0].Split('省')[1];
                }
            }
            else
            {
                // Without 市, the whole box becomes Street, and Provinces keeps the text before the
                // first 省, which is the whole text when there is no 省.
                mur.Street = Jiedao.Text;
            }

        }
 mur.UserID = muserinfo.UserID;               
        mur.Zipcode = ZipCode.Text;        
        buserrecei.GetInsert(mur);
          }
    }
    }
    /// <summary>
    /// Returns the root ancestor of NodeID. GetNo climbs ParentID links until it reaches a node
    /// whose ParentID is 0 or less and stores that node's ID in FNodeID. For node 7 whose parent 3
    /// has ParentID 0, the result is 3.
    /// </summary>
    public int GetFriestNode(int NodeID)
    {
        GetNo(NodeID); return FNodeID;
    }
    public void GetNo(int NodeID)
    {
        M_Node nodeinfo = bnode.GetNodeXML(NodeID);
        if (nodeinfo.ParentID > 0)
        {
            GetNo(nodeinfo.ParentID);
        }
        else
        {

            FNodeID = nodeinfo.NodeID;
        }
    }
    /// <summary>
    /// Refills the receiver fields from the address chosen in dddizhi, using the same province/city
    /// join and phone-or-mobile rule as Binddddizhi.
    /// </summary>
    protected void dddizhi_SelectedIndexChanged(object sender, EventArgs e)
    {
        int defaults = DataConverter.CLng(dddizhi.SelectedValue);
            M_UserRecei muserreci = buserrecei.GetSelect(defaults);
            if (muserreci != null && muserreci.ID > 0)
            {
                string[] Po;
                string Provin;
                dddizhi.SelectedValue = defaults.ToString();
                Receiver.Text = muserreci.ReceivName;
                Po = muserreci.Provinces.Split(' ');
                Provin = "";
                if (Po != null && Po.Length > 1)
                {
                    Provin = Po[0] + "省" + Po[1] + "市";
                }
                Jiedao.Text = Provin + muserreci.Street;
                Email.Text = muserreci.Email;
                if (!string.IsNullOrEmpty(muserreci.phone) && muserreci.phone.Trim() != "--" && muserreci.phone.Trim() != "-") { Phone.Text = muserreci.phone; }
                else if (!string.IsNullOrEmpty(muserreci.MobileNum)) { Mobile.Text = muserreci.MobileNum; }
                ZipCode.Text = muserreci.Zipcode;
            }
        }
      }
