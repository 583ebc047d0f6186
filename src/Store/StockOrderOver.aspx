<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StockOrderOver.aspx.cs" Inherits="StockOrderOver" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>订单提交成功</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="Label1" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="在线支付" OnClick="Button1_Click" />
    <asp:Button ID="Button2" runat="server" Text="返回商城" OnClientClick="location.href='StoreShop.aspx';return false;" />
</form>
</body>
</html>
