<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StoreCart.aspx.cs" Inherits="StoreCart" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的购物车</title></head>
<body>
<form id="form1" runat="server">
    <h2>我的购物车</h2>
    <p><asp:Label ID="Label1" runat="server" /></p>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>图片</th><th>商品名称</th><th>数量</th><th>单位</th><th>原价</th><th>您的价格</th><th>类型</th><th>实价</th><th>金额</th><th>操作</th></tr>
        <asp:Repeater ID="cartinfo" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# getproimg(Eval("ProID").ToString()) %></td>
                    <td><%# Eval("Proname") %></td>
                    <td><%# Eval("Pronum") %></td>
                    <td><%# getProUnit(Eval("ProID").ToString()) %></td>
                    <td><%# getjiage("1", Eval("ProID").ToString()) %></td>
                    <td><%# getjiage("2", Eval("ProID").ToString()) %></td>
                    <td><%# formatnewstype(Eval("ProID").ToString()) %></td>
                    <td><%# shijia(Eval("Shijia").ToString()) %></td>
                    <td><%# getprojia(Eval("id").ToString()) %></td>
                    <td><a href="StoreCart.aspx?menu=del&amp;cid=<%# Eval("id") %>">删除</a></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>共 <asp:Label ID="Allnum" runat="server" /> 种商品，合计：<asp:Label ID="alljiage" runat="server" /> 元</p>
    <p><asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
    第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" /> 页，每页 <asp:Label ID="pagess" runat="server" /> 条，
    转到第 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" /> 页</p>
    <asp:Button ID="Button1" runat="server" Text="去结算" OnClick="Button1_Click" />
</form>
</body>
</html>
