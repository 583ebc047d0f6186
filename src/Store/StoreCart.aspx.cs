/*
 * Handles the shopping-cart page: when the query string carries a positive quantity and product
 * id, it adds that product to the signed-in user's cart and redirects back with a status message.
 * The cart number lives in the "Shopby" cookie and keys a main cart row (through ACl) that owns
 * per-product item rows (through Cll). Adding a product clamps the quantity, picks a unit price
 * (GetUserShiPrice, then wholesale tiers), adjusts it by the product's Rateset, and updates both
 * the item and the cart totals. On every load, if the cookie's cart belongs to the user, its items
 * are bound ten per page with a grand total. A "menu=del" request then removes one item and
 * subtracts it from the cart totals.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;
using ZoomLa.Common;
using ZoomLa.Model;


public partial class StoreCart : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Product store, used for lookups by id and for ProUpStock after an item is saved.
    /// </summary>
    protected B_UserProduct bll = new B_UserProduct();
    protected B_User buser = new B_User();
    /// <summary>
    /// Cart-item rows: GetSelect, GetCartProByid, GetCartProCartID, Add, Update and DeleteByID all
    /// go through this field.
    /// </summary>
    protected B_UserCartPro Cll = new B_UserCartPro();
    /// <summary>
    /// Main cart rows, located by cart number with FondCartno and by id with GetCartByid.
    /// </summary>
    protected B_UserCart ACl = new B_UserCart();

    /// <summary>
    /// 判断是否为批发,是否为团购
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object Sender, EventArgs e)
    {
        DataSecurity.StartProcessRequest();
        buser.CheckIsLogin();
        string username = buser.GetLogin().UserName;
        // Both values must be positive for the add-to-cart branch below; otherwise the request
        // only displays the cart.
        int pronum = DataConverter.CLng(Request.QueryString["Pronum"]);
        int pid = DataConverter.CLng(Request.QueryString["id"]);
        string message = Request.QueryString["message"];
        string Message = ""; string M2 = "";
        if (!string.IsNullOrEmpty(message))
        {
            // The message is encoded before display because it arrives from the query string,
            // usually from this page's own redirects.
            Label1.Text = HttpUtility.HtmlEncode(message);
        }

        // Adding happens only when the quantity and id are positive and the product lookup returns
        // at least one row.
        if (pronum > 0 && pid > 0 && bll.GetProductByUid(pid).Rows.Count > 0)
        {
            M_UserProduct proinfo = bll.GetproductByid(pid);
            // Colonel values 1 and 2 pass the same parameters to other pages; Response.Redirect
            // ends the request there, so any other value continues with the normal add below.
            switch (proinfo.Colonel)
            {
                case 1: Response.Redirect("BuildupShop.aspx?Pronum=" + pronum + "&id=" + pid + "&message=" + message); break;
                case 2: Response.Redirect("CompeteShop.aspx?Pronum=" + pronum + "&id=" + pid + "&message=" + message); break;
            }

            M_UserCart Carinfo = new M_UserCart();
            M_UserCartPro Carinfopro = new M_UserCartPro();
            M_UserInfo mu = buser.GetUserByName(username);
            int userid = mu.UserID;//获取当前登录者的ID

            // A new cart number is issued when the cookie or its OrderNo value is missing or
            // empty, or when the existing number has cart rows whose Userid is not the current
            // user, so a cookie left by another account is not reused.
            if (HttpContext.Current.Request.Cookies["Shopby"] == null || HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"] == null || HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"] == "" || ACl.FondCartno(HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"]).Select("Userid<>" + userid).Length > 0)
            {
                // Date and time parts are concatenated without padding, then hashed; the three
                // hashed parts below are joined with hyphens to form the cart number.
                String OrderPrefix = "CT" + Convert.ToString(System.DateTime.Now.Year) + Convert.ToString(System.DateTime.Now.Month) + Convert.ToString(System.DateTime.Now.Day) + Convert.ToString(System.DateTime.Now.Hour) + Convert.ToString(System.DateTime.Now.Minute) + Convert.ToString(System.DateTime.Now.Second) + Convert.ToString(System.DateTime.Now.Millisecond);
                String OrderName = StringHelper.MD5A(OrderPrefix, 10, 6);
                String OrderTime1 = System.DateTime.Now.ToString();
                String OrderTimestring = StringHelper.MD5A(OrderTime1, 5, 10);

                String memberName = StringHelper.MD5A(username, 5, 10);
                String orderall = OrderName + "-" + OrderTimestring + "-" + memberName;
                HttpContext.Current.Response.Cookies["Shopby"]["OrderNo"] = orderall;
                // Copying the response cookie into the request collection lets the read on the
                // next lines see the new number within this same request.
                HttpContext.Current.Request.Cookies.Set(HttpContext.Current.Response.Cookies["Shopby"]);
            }

            string OrderG = HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"];
            DataTable ReCarinfo = ACl.FondCartno(OrderG);

            int RCartID;
            string RUsername;
            string RCartd;
            int ROserid;
            DateTime RAddtime;
            double RAllMoney;
            int RPronum;
            // With no cart row yet, one is inserted with zero totals and read back, so the
            // database-assigned id is available for the item rows.
            if (ReCarinfo.Rows.Count < 1)
            {
                Carinfo.id = 0;
                Carinfo.Username = username;
                Carinfo.Cartid = OrderG;
                Carinfo.Userid = userid;
                Carinfo.Addtime = System.DateTime.Now;
                Carinfo.ColonelTime = System.DateTime.Now;
                Carinfo.Getip = getIP();
                Carinfo.AllMoney = 0;
                Carinfo.Pronum = 0;
                ACl.Add(Carinfo);

                DataTable RCarinfo = ACl.FondCartno(OrderG);

                // Assumes the insert succeeded and the re-read returns a row.
                RCartID = DataConverter.CLng(RCarinfo.Rows[0]["id"].ToString());
                RUsername = RCarinfo.Rows[0]["Username"].ToString();
                RCartd = RCarinfo.Rows[0]["Cartid"].ToString();
                ROserid = DataConverter.CLng(RCarinfo.Rows[0]["Userid"].ToString());
                RAddtime = DataConverter.CDate(RCarinfo.Rows[0]["Addtime"].ToString());
                RAllMoney = DataConverter.CDouble(RCarinfo.Rows[0]["AllMoney"].ToString());
                RPronum = DataConverter.CLng(RCarinfo.Rows[0]["Pronum"].ToString());


            }
            else
            {

                RCartID = DataConverter.CLng(ReCarinfo.Rows[0]["id"].ToString());
                RUsername = ReCarinfo.Rows[0]["Username"].ToString();
                RCartd = ReCarinfo.Rows[0]["Cartid"].ToString();
                ROserid = DataConverter.CLng(ReCarinfo.Rows[0]["Userid"].ToString());
                RAddtime = DataConverter.CDate(ReCarinfo.Rows[0]["Addtime"].ToString());
                RAllMoney = DataConverter.CDouble(ReCarinfo.Rows[0]["AllMoney"].ToString());
                RPronum = DataConverter.CLng(ReCarinfo.Rows[0]["Pronum"].ToString());

            }
            //插入一条购物车记录

            //插入购物车之前先判断商品数量 包括最大购买数量 最小购买数量 ﹍判断批发数量 
            int Toppronum = 0;
            // Quota is checked first, so it wins if it is below DownQuota. Example: Quota 10,
            // DownQuota 2; a request for 15 becomes 10 and a request for 1 becomes 2, each with a
            // note in M2.
            if (proinfo.Quota < pronum)//：：：：商品数量大于最高购买：：：
            {
                Toppronum = proinfo.Quota;
                M2 = "商品数量大于最高购买数量，系统自动将数量调整到" + Toppronum + "! ";
            }
            else if (proinfo.DownQuota > pronum)//：：：：商品数量小于最小购买：：：
            {
                Toppronum = proinfo.DownQuota;
                M2 = "商品数量小于最低购买数量，系统自动将数量调整到" + Toppronum + "! ";
            }
            else { Toppronum = pronum; }

            // The base unit price may be a festival, booking, member-group or list price.
            decimal DjPrice = DataConverter.CDecimal(GetUserShiPrice(proinfo.ID.ToString()));

            //=================================批发============================//：：：：包括大小：：：
            int iswholesales = proinfo.Wholesales;
            string wholesalesifo = proinfo.Wholesalesinfo;
            decimal tomalJiage = new Decimal(0);

            //===================================判断批发价格 begin=======================================//
            string[] wholesalefirst;
            // Wholesalesinfo is read as up to three "quantity|price" pairs separated by commas;
            // appending ",," guarantees indexes 0 to 2 exist even for an empty string.
            wholesalefirst = (wholesalesifo + ",,").Split(',');
            string wholesalesfirstnum = wholesalefirst[0];
            string wholesalesfirstnum2 = wholesalefirst[1];
            string wholesalesfirstnum3 = wholesalefirst[2];

            string[] sfinfo1 = wholesalesfirstnum.Split('|');
            string[] sfinfo2 = wholesalesfirstnum2.Split('|');
            string[] sfinfo3 = wholesalesfirstnum3.Split('|');

            // A tier without a '|' gets double.MaxValue as its threshold, so no quantity can reach
            // it.
            double pronum1 = sfinfo1.Length > 1 ? DataConverter.CDouble(sfinfo1[0]) : double.MaxValue;
            double pronum2 = sfinfo2.Length > 1 ? DataConverter.CDouble(sfinfo2[0]) : double.MaxValue;
            double pronum3 = sfinfo3.Length > 1 ? DataConverter.CDouble(sfinfo3[0]) : double.MaxValue;

            // Tiers are checked from the third down. Example: "10|8,50|7,100|6" with quantity 60
            // fails the 100 threshold, meets 50 and uses price 7; quantity 5 meets none and keeps
            // the base price.
            if (iswholesales == 1)           //批发开启于未开启
            {
                if (Toppronum < pronum3)
                {
                    if (Toppronum < pronum2)
                    {
                        if (Toppronum < pronum1)
                        {
                            DjPrice = DataConverter.CDecimal(DjPrice);
                        }
                        else
                            DjPrice = DataConverter.CDecimal(sfinfo1[1]);
                    }
                    else
                        DjPrice = DataConverter.CDecimal(sfinfo2[1]);
                }
                else
                    DjPrice = DataConverter.CDecimal(sfinfo3[1]);
            }
            //===================================判断批发价格 end=======================================//

            //计算总价
            Decimal jiage = DjPrice * Toppronum;

            // Rateset 1 subtracts Rate percent and 3 adds it; 2 and 4 keep the line price, and any
            // other value leaves the total at 0. Example: a line price of 200 with Rate 10 gives
            // 180 for case 1 and 220 for case 3.
            int Rateset = proinfo.Rateset;
            decimal Rate = proinfo.Rate;//如果为折扣则表示打折率
            switch (Rateset)
            {
                case 1: tomalJiage = jiage - jiage * (Rate / 100); break;
                case 2: tomalJiage = jiage; break;
                case 3: tomalJiage = jiage + jiage * (Rate / 100); break;
                case 4: tomalJiage = jiage; break;
            }

            bool CartIDIsFond = false;
            // The item found for this product in this cart is reused; its fields are refreshed
            // here, and an id above zero below marks it as already in the cart.
            Carinfopro = Cll.GetSelect(proinfo.ID, RCartID);


            Carinfopro.Addtime = System.DateTime.Now;
            Carinfopro.CartID = RCartID;
            Carinfopro.ProID = proinfo.ID;
            // Shijia keeps the unit price before the Rateset adjustment, while AllMoney below uses
            // the adjusted total.
            Carinfopro.Shijia = DataConverter.CDouble(DjPrice);
            Carinfopro.Danwei = proinfo.ProUnit;
            Carinfopro.Proname = proinfo.Proname;
            Carinfopro.Username = username;
            if (Carinfopro == null || Carinfopro.id <= 0)//没有此商品
            {
                Carinfopro.AllMoney = DataConverter.CDouble(tomalJiage);
                Carinfopro.Pronum = Toppronum;
                CartIDIsFond = false;
            }
            else
            {
                // An item already in the cart accumulates amount and quantity instead of being
                // replaced.
                Carinfopro.AllMoney = Carinfopro.AllMoney + DataConverter.CDouble(tomalJiage);
                Carinfopro.Pronum = Carinfopro.Pronum + Toppronum;
                CartIDIsFond = true;
            }
            int stock = proinfo.Stock;
            // Only products with Sales equal to 1 can be added; any other value goes to the
            // stopped-selling message.
            if (proinfo.Sales == 1)//：：：：：如果商品可以销售的话
            {
                // With stock of at least one, the item is saved and the main cart row is rewritten
                // with its previous totals plus this line's adjusted amount and quantity.
                if (proinfo.Stock > 1 || stock >= 1)
                {
                    //添加此商品到购物车内   3：如果商品可以销售或者库存不为0

                    if (CartIDIsFond == true)
                    {
                        Cll.Update(Carinfopro);
                    }
                    else
                    {
                        Cll.Add(Carinfopro);
                    }
                    bll.ProUpStock(proinfo.ID, stock);
                    Carinfo.id = RCartID;
                    Carinfo.Username = RUsername;
                    Carinfo.Cartid = RCartd;
                    Carinfo.Userid = ROserid;
                    Carinfo.Addtime = RAddtime;
                    Carinfo.Getip = getIP();
                    Carinfo.AllMoney = RAllMoney + DataConverter.CDouble(tomalJiage);
                    Carinfo.Pronum = RPronum + Toppronum;
                    Carinfo.ColonelTime = System.DateTime.Now;
                    ACl.Update(Carinfo);
                    Message = ("系统消息：" + M2 + "加入购物车成功!");
                }
                else
                {
                    // With no stock, Allowed must be 1 to continue; then either Wholesaleone is 1,
                    // or wholesale is on and the quantity meets the first tier threshold.
                    if (proinfo.Allowed != 1)//如果仓库中商品已经为0，刚且不允许缺货销售
                    {
                        Message = "系统消息：加入购物车失败！缺货!系统不允许缺货时购买!";
                    }
                    else if (proinfo.Wholesaleone == 1 && Toppronum >= 1)
                    {
                        //添加此商品到购物车内   1：如果未允许单件购买
                        if (CartIDIsFond == true)
                        {
                            Cll.Update(Carinfopro);
                        }
                        else
                        {
                            Cll.Add(Carinfopro);
                        }
                        //累加仓库中商品
                        bll.ProUpStock(proinfo.ID, stock);
                        //累加到主车购物车
                        Carinfo.id = RCartID;
                        Carinfo.Username = RUsername;
                        Carinfo.Cartid = RCartd;
                        Carinfo.Userid = ROserid;
                        Carinfo.Addtime = RAddtime;
                        Carinfo.Getip = getIP();
                        Carinfo.AllMoney = RAllMoney + DataConverter.CDouble(tomalJiage);
                        Carinfo.Pronum = RPronum + Toppronum;
                        ACl.Update(Carinfo);
                        Message = ("系统消息：" + M2 + "加入购物车成功!");
                    }
                    else if (proinfo.Wholesales == 1 && Toppronum >= pronum1)
                    {
                        //跟据数量判断是否做批发处理
                        //添加此商品到购物车内   2：如果允许批发而不能单件购买  或者项状态
                        if (CartIDIsFond == true)
                        {
                            Cll.Update(Carinfopro);
                        }
                        else
                        {
                            Cll.Add(Carinfopro);
                        }
                        bll.ProUpStock(proinfo.ID, stock);
                        Carinfo.id = RCartID;
                        Carinfo.Username = RUsername;
                        Carinfo.Cartid = RCartd;
                        Carinfo.Userid = ROserid;
                        Carinfo.Addtime = RAddtime;
                        Carinfo.Getip = getIP();
                        Carinfo.AllMoney = RAllMoney + DataConverter.CDouble(tomalJiage);
                        Carinfo.Pronum = RPronum + Toppronum;
                        ACl.Update(Carinfo);
                        Message = "系统消息：" + M2 + "批发加入购物车成功!";
                    }
                    else
                    {
                        Message = "系统消息：加入购物车失败!系统不允许单独购买!或者购买数量少于一!";
                    }

                }

            }
            else
            {
                Message = ("此商品已经停止了销售!");
            }


            // Redirecting without Pronum and id carries types, SID and the status message, so
            // reloading the page does not add the product again.
            Response.Redirect("StoreCart.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.QueryString["SID"] + "&message=" + Message + "");

        }
        else if (string.IsNullOrEmpty(message))
        {
            // With no add request and no message, the order button is disabled; the cart display
            // below still runs.
            Button1.Enabled = false;
            Label1.Text = ("商品信息查询错误 或者 无购物车信息! 请返回!");
        }
        /*
         * 
         * 显示当前客户 购物车信息
        */

        if ((HttpContext.Current.Request.Cookies["Shopby"] != null) && !string.IsNullOrEmpty(HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"].ToString()))
        {
            // The page comes from the posted DropDownList1 value, or else from CurrentPage in the
            // query; Convert.ToInt32 of a missing value gives 0, which the check below turns into
            // page 1.
            int currentpage;
            if (Request.Form["DropDownList1"] != null)
                currentpage = System.Convert.ToInt32(Request.Form["DropDownList1"]);
            else
                currentpage = System.Convert.ToInt32(Request.QueryString["CurrentPage"]);

            if (currentpage <= 0)
            {
                currentpage = 1;
            }
            string OrderID = HttpContext.Current.Request.Cookies["Shopby"]["OrderNo"].ToString();
            DataTable Reinfo = ACl.FondCartno(OrderID);
            // Items are shown only when the cookie's cart row belongs to the signed-in user name.
            if (Reinfo.Rows.Count > 0 && Reinfo.Rows[0]["Username"].ToString() == username)
            {
                int MainOrderID = DataConverter.CLng(Reinfo.Rows[0]["id"]);
                //应该显示他的子ID。
                DataTable RCarinfo = Cll.GetCartProCartID(MainOrderID);


                // PagedDataSource uses a zero-based page index, so page 1 maps to index 0.
                PagedDataSource objPds1 = new PagedDataSource();
                objPds1.DataSource = RCarinfo.DefaultView;
                objPds1.AllowPaging = true;
                objPds1.PageSize = 10;
                int CurPage1;
                CurPage1 = currentpage - 1;
                objPds1.CurrentPageIndex = CurPage1;
                cartinfo.DataSource = objPds1;
                cartinfo.DataBind();
                Allnum.Text = RCarinfo.DefaultView.Count.ToString();
                int MaxpageNum;
                MaxpageNum = objPds1.PageCount;
                int URLaPreviouspage = CurPage1;
                int URLaNextpage = currentpage + 1;
                int URLaEndpage = MaxpageNum;

                // Downpage carries the next-page link. At or past the last page that link stays on
                // the last page and is disabled; for example, 25 items give 3 pages, so page 3
                // links to 3.
                if (MaxpageNum <= currentpage)
                {
                    URLaNextpage = MaxpageNum;
                    Downpage.Enabled = false;
                }
                else
                {
                    Downpage.Enabled = true;
                }

                // Nextpage carries the previous-page link, whose target is currentpage minus 1; on
                // page 1 that is 0, so it is disabled. A target of 0, as in the first-page link,
                // is read back as page 1.
                if (URLaPreviouspage <= 0)
                {
                    URLaPreviouspage = 0;
                    Nextpage.Enabled = false;
                }
                else
                {
                    Nextpage.Enabled = true;
                }

                Toppage.Text = "<a href=?Currentpage=0>首页</a>";
                Nextpage.Text = "<a href=?Currentpage=" + URLaPreviouspage + ">上一页</a>";
                Downpage.Text = "<a href=?Currentpage=" + URLaNextpage + ">下一页</a>";
                Endpage.Text = "<a href=?Currentpage=" + URLaEndpage + ">尾页</a>";
                Nowpage.Text = currentpage.ToString();
                PageSize.Text = MaxpageNum.ToString();
                pagess.Text = objPds1.PageSize.ToString();

                // Page numbers are added only on the first load so postbacks do not append
                // duplicates.
                if (!this.Page.IsPostBack)
                {
                    //PageSelect选择器
                    for (int CurNum = 1; CurNum <= MaxpageNum; CurNum++)
                    {
                        DropDownList1.Items.Add(CurNum.ToString());
                    }
                }
                //=======================================
                //计算总价格
                int cartupnum = RCarinfo.Rows.Count;
                // The total sums AllMoney over every item in the cart, not just the page shown.
                double CarAllJiage = 0;
                for (int i = 0; i < cartupnum; i++)
                {
                    double carPF = Convert.ToDouble(RCarinfo.Rows[i]["AllMoney"]);
                    CarAllJiage += carPF;
                }

                //服务器端格式化
                CarAllJiage = Math.Round(CarAllJiage, 2);
                string Suanjiage = CarAllJiage.ToString();
                // Only a whole number gets ".00"; a value such as 12.5 is shown as is.
                if (Suanjiage.IndexOf(".") == -1)
                {
                    Suanjiage = Suanjiage + ".00";
                }
                alljiage.Text = Suanjiage;
            }
        }

        /****
         * 执行订单删除 和 订单修改 商品数量
        */
        string cartmenu = Request.QueryString["menu"];
        // cid is the id of one cart-item row, used by the delete and edit menus.
        int SelectCART = DataConverter.CLng(Request.QueryString["cid"]);
        switch (cartmenu)
        {
            case "del":
                /*
                 * ：：：：删除商品执行的参数都将保存在这里：：：：
               */
                M_UserCartPro INFOCart = Cll.GetCartProByid(SelectCART);
                int proidCartid = INFOCart.CartID;
                int del_num = INFOCart.Pronum;
                int del_ProID = INFOCart.ProID;

                //删除车子ID CartID表 还要更新  买车列表里的项目 包括价格和 “加入数量到 主车中 ”

                //第一步更新主车表
                M_UserCart CCarinfo = ACl.GetCartByid(proidCartid);
                // Deletion stops when the item's cart belongs to another user name.
                if (CCarinfo.Username != username) break;
                int Allpronum = CCarinfo.Pronum;
                // Example: a cart holding 5 units worth 100, minus an item of 2 units worth 40,
                // becomes 3 units worth 60; the quantity never goes below 0.
                int Uppronum = Allpronum - del_num;

                //购物车加入数量如果小于0则返回0
                if (Uppronum < 0)
                {
                    Uppronum = 0;
                }
                M_UserCart UupCarinfo = new M_UserCart();
                UupCarinfo.id = CCarinfo.id;
                UupCarinfo.Username = CCarinfo.Username;
                UupCarinfo.Cartid = CCarinfo.Cartid;
                UupCarinfo.Userid = CCarinfo.Userid;
                UupCarinfo.Addtime = CCarinfo.Addtime;
                UupCarinfo.Getip = getIP();
                UupCarinfo.ColonelTime = System.DateTime.Now;
                UupCarinfo.AllMoney = CCarinfo.AllMoney - INFOCart.AllMoney;
                UupCarinfo.Pronum = Uppronum;


                // The cart totals are updated before the item row is deleted, because the
                // subtraction needs the item's values.
                ACl.Update(UupCarinfo);
                //第二步删除子类
                Cll.DeleteByID(SelectCART);

                M2 = "删除购物车内商品ID:" + SelectCART + "成功!";
                Response.Redirect("StoreCart.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.QueryString["SID"] + "&message=" + M2 + "");
                break;
            // "edit" does nothing here, and "editok" only redirects with a success message.
            case "edit":
                break;
            case "editok":
                M2 = "修改购物车内商品ID:" + SelectCART + "成功!";
                Response.Redirect("StoreCart.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.QueryString["SID"] + "&message=" + M2 + "");
                break;
            default:
                break;
        }


    }
    /// <summary>
    /// 获取IP
    /// </summary>
    public string getIP()
    {
        string userIP = string.Empty;
        userIP = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
        if (userIP == null || userIP == string.Empty)
        {
            userIP = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
        }
        if (userIP == null || userIP == string.Empty)
        {
            userIP = HttpContext.Current.Request.UserHostAddress;
        }
        if (userIP == null || userIP == string.Empty)
        {
            return "0.0.0.0";
        }
        return userIP;

    }
    /// <summary>
    /// 取产品图片
    /// </summary>
    /// <param name="proid"></param>
    /// <returns></returns>
    public string getproimg(string proid)
    {
        // Builds a 60 by 45 image tag from the product thumbnail when its lower-cased path
        // contains .gif, .jpg or .png, and uses the nopic.gif placeholder otherwise.
        int id = DataConverter.CLng(proid);
        M_UserProduct proinfo = bll.GetproductByid(id);
        string temph;
        string spicepath = proinfo.Thumbnails;
        if (!string.IsNullOrEmpty(spicepath))
        {
            spicepath = spicepath.ToLower(); //全部变为小写.
        }
        if (!string.IsNullOrEmpty(spicepath) && (spicepath.IndexOf(".gif") > -1 || spicepath.IndexOf(".jpg") > -1 || spicepath.IndexOf(".png") > -1))
        {
            temph = "<img src=../../" + spicepath + " width=60 height=45>";
        }
        else
        {
            temph = "<img src=../../UploadFiles/nopic.gif width=60 height=45>";
        }



        return temph;
    }
    public string getProUnit(string proid)
    {
        // Returns the unit text of the product with the given id.
        int id = DataConverter.CLng(proid);
        M_UserProduct proinfo = bll.GetproductByid(id);

        return proinfo.ProUnit;
    }
    public string getjiage(string type, string proid)
    {

        int id = DataConverter.CLng(proid);
        M_UserProduct proinfo = bll.GetproductByid(id);
        string temph = "";
        // Type "1" gives the rounded ShiPrice and "2" the rounded user-specific price; any other
        // type leaves an empty string, which the padding below turns into ".00".
        if (type == "1")
        {
            temph = Math.Round(proinfo.ShiPrice, 2).ToString();
        }
        if (type == "2")
        {
            temph = Math.Round(DataConverter.CDecimal(GetUserShiPrice(proid)), 2).ToString();
        }


        if (temph.IndexOf(".") == -1)
        {
            temph = temph + ".00";
        }

        return temph;
    }
    /// <summary>
    /// 显示价格类型
    /// </summary>
    /// <param name="proid"></param>
    /// <returns></returns>
    public string formatnewstype(string proid)
    {
        int id = DataConverter.CLng(proid);
        M_UserProduct proinfo = bll.GetproductByid(id);
        int newsproClass = proinfo.ProClass;
        int cstype;
        string mystr = "";

        cstype = newsproClass;

        // ProClass 2 is shown as a red special-price label and 1 as a blue normal label; other
        // values give an empty string.
        if (cstype == 2)
        {
            mystr = "<font color=red>特价</font>";
        }
        else if (cstype == 1)
        {
            mystr = "<font color=blue>正常</font>";
        }
        return mystr;
    }
    /// <summary>
    /// 出售总价
    /// </summary>
    /// <param name="cid"></param>
    /// <returns></returns>
    public string getprojia(string cid)
    {
        int id = DataConverter.CLng(cid);
        string temph = "";
        M_UserCartPro Carinfopro;
        Carinfopro = Cll.GetCartProByid(id);
        // Multiplies the stored unit price by the quantity, so the figure excludes any Rateset
        // adjustment in the item's AllMoney. Example: 20 times 3 gives "60", shown as "60.00".
        temph = Math.Round(Carinfopro.Shijia * Carinfopro.Pronum, 2).ToString();

        if (temph.IndexOf(".") == -1)
        {
            temph = temph + ".00";
        }

        return temph;
    }
    /// <summary>
    /// 出售价
    /// </summary>
    /// <param name="jiage"></param>
    /// <returns></returns>
    public string shijia(string jiage)
    {
        // Parses the value, rounds it to two places and pads whole numbers with ".00".
        double trueJiage = DataConverter.CDouble(jiage);
        double Mjiage = Math.Round(trueJiage, 2);
        string temph = Mjiage.ToString();
        if (temph.IndexOf(".") == -1)
        {
            temph = temph + ".00";
        }
        return temph;

    }
    /// <summary>
    /// 生成订单所有信息
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Moves to the order page and carries over the types and SID values.
        Response.Redirect("StoreOrder.aspx?types=" + Request.QueryString["types"] + "&SID=" + Request.QueryString["SID"] + "");
    }
    /// <summary>
    /// 获取用户价格
    /// </summary>
    /// <returns></returns>
    private double GetUserShiPrice(string pid)
    {

        // Starts from LinPrice and returns 0 when the product is not found. FestPeriod is read as
        // "start|end"; only with both parts does the code try, in order: FestlPrice when now is
        // inside the period, BookPrice when now plus bookDay is inside it, then a member price.
        M_UserProduct M = bll.GetproductByid(DataConverter.CLng(pid));
        double price = 0;
        if (M != null && M.ID > 0)
        {
            string FestPeriodSt = M.FestPeriod;
            string[] AreaArr;
            AreaArr = FestPeriodSt.Split('|');
            price = M.LinPrice;

            if (AreaArr != null && AreaArr.Length > 1)
            {
                if ((ZoomLa.Common.DataConverter.CDate(AreaArr[0]) <= System.DateTime.Now) && ((ZoomLa.Common.DataConverter.CDate(AreaArr[1]) >= System.DateTime.Now)) && M.FestlPrice > 0)            //时间判断.          
                {
                    price = M.FestlPrice;            //节日打折
                }
                else if ((System.DateTime.Now.AddDays(M.bookDay) >= ZoomLa.Common.DataConverter.CDate(AreaArr[0])) && ((System.DateTime.Now.AddDays(M.bookDay) <= ZoomLa.Common.DataConverter.CDate(AreaArr[1]))) && M.BookPrice > 0)        // 预订打折
                {
                    price = M.BookPrice;                //预订打折
                }
                else if (!string.IsNullOrEmpty(M.UserPrice) && buser.CheckLogin())  // 会员登陆
                {
                    // UserType 0 with a positive UserPrice uses that single value; otherwise
                    // UserPrice is read as "group|price" pairs separated by commas.
                    if (M.UserType == 0 && (DataConverter.CDouble(M.UserPrice) > 0))//未开启级别用户
                    {
                        price = DataConverter.CDouble(M.UserPrice);
                    }
                    else
                    {
                        string UP = M.UserPrice;
                        string[] Uarr = UP.Split(',');
                        if (Uarr != null && Uarr.Length > 0)
                            for (int u = 0; u < Uarr.Length; u++)
                            {
                                string UParr = Uarr[u];
                                string[] UPTT = UParr.Split('|');
                                // The last pair whose group matches the user's GroupID with a
                                // positive price wins. Example: "1|90,2|80" for group 2 gives 80.
                                if (UPTT != null && UPTT.Length > 1 && DataConverter.CLng(UPTT[0]) == buser.GetLogin().GroupID && DataConverter.CDouble(UPTT[1]) > 0)
                                {
                                    price = DataConverter.CDouble(UPTT[1]);
                                }
                            }
                        else
                            price = M.LinPrice;
                    }
                }
                else
                {
                    price = M.LinPrice;
                }
            }
            else
            {
                price = M.LinPrice;
            }

        }
        return price;
    }
}
