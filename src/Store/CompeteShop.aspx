<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CompeteShop.aspx.cs" Inherits="Store_CompeteShop" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>竞拍</title></head>
<body>
<form id="form1" runat="server">
    <h2>竞拍</h2>
    <p><asp:Label ID="Label1" runat="server" /></p>
    <table>
        <tr><td rowspan="5"><asp:Label ID="lblimg" runat="server" /></td><td>商品名称：<asp:Label ID="lblProName" runat="server" /></td></tr>
        <tr><td>起拍价：<asp:Label ID="lblProState" runat="server" /> 元</td></tr>
        <tr><td>保证金：<asp:Label ID="lblCautionMoney" runat="server" /> 元</td></tr>
        <tr><td>最高出价：<asp:Label ID="lblMaxMoney" runat="server" /></td></tr>
        <tr><td>我的出价：<asp:TextBox ID="txtMoney" runat="server" Width="80" /> <asp:Button ID="Button1" runat="server" Text="出价" OnClick="Button1_Click" /></td></tr>
    </table>
    <h3>出价记录（共 <asp:Label ID="Allnum" runat="server" /> 条）</h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>用户</th><th>出价</th><th>时间</th></tr>
        <asp:Repeater ID="cartinfo" runat="server">
            <ItemTemplate>
                <tr><td><%# getUserName(Eval("UserID").ToString()) %></td><td><%# GetM(Eval("PMoney").ToString()) %></td><td><%# Eval("AddTime") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
    第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" /> 页，每页 <asp:Label ID="pagess" runat="server" /> 条，
    转到第 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" /> 页</p>
</form>
</body>
</html>
