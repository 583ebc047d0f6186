<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StoreShop.aspx.cs" Inherits="StoreShop" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>商城</title></head>
<body>
<form id="form" runat="server">
    <div id="dic1" runat="server">
        <h2>商城</h2>
        <p><a href="StoreCart.aspx">我的购物车</a></p>
    </div>
    <asp:Button ID="Savebtn" runat="server" Text="保存" />
</form>
</body>
</html>
