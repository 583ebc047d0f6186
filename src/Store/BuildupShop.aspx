<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BuildupShop.aspx.cs" Inherits="Store_BuildupShop" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>团购</title></head>
<body>
<form id="form1" runat="server">
    <h2>团购</h2>
    <p><asp:Label ID="Label1" runat="server" /></p>
    <table>
        <tr><td rowspan="5"><asp:Label ID="lblimg" runat="server" /></td><td>商品名称：<asp:Label ID="lblProName" runat="server" /></td></tr>
        <tr><td>团购价：<asp:Label ID="lblProMoney" runat="server" /> 元</td></tr>
        <tr><td>保证金：<asp:Label ID="lblBuildupMoney" runat="server" /> 元/件</td></tr>
        <tr><td>成团人数：<asp:Label ID="lblnum" runat="server" />，已参团：<asp:Label ID="lblParticipatenum" runat="server" /></td></tr>
        <tr><td>参团数量：<asp:TextBox ID="txtNum" runat="server" Text="1" Width="60" /> <asp:Button ID="Button1" runat="server" Text="参加团购" OnClick="Button1_Click" /></td></tr>
    </table>
    <h3>参团记录（共 <asp:Label ID="Allnum" runat="server" /> 条）</h3>
    <table border="1" cellspacing="0" cellpadding="4">
        <tr><th>用户</th><th>数量</th><th>时间</th></tr>
        <asp:Repeater ID="cartinfo" runat="server">
            <ItemTemplate>
                <tr><td><%# getUserName(Eval("UserID").ToString()) %></td><td><%# Eval("ShopNum") %></td><td><%# Eval("AddTime") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
    第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" /> 页，每页 <asp:Label ID="pagess" runat="server" /> 条，
    转到第 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" /> 页</p>
</form>
</body>
</html>
