<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ShopComment.aspx.cs" Inherits="Store_ShopComment" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>评论</title></head>
<body>
<form id="form1" runat="server">
    <h2>评论（共 <asp:Label ID="Label1" runat="server" /> 条）</h2>
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate>
            <div class="comment">
                <p><b><%# Eval("Comtitle") %></b> [<%# GetPK(Eval("ComOption").ToString()) %>] <%# Eval("ComUser") %> <%# Eval("Addtime") %></p>
                <p><%# Eval("ComContent") %></p>
            </div>
        </ItemTemplate>
    </asp:Repeater>
    <h3>发表评论</h3>
    <p>标题：<asp:TextBox ID="txttitle" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txttitle" ErrorMessage="请输入评论标题" Display="Dynamic" /></p>
    <p>内容：<asp:TextBox ID="TxtContents" runat="server" TextMode="MultiLine" Rows="5" Columns="50" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TxtContents" ErrorMessage="请输入评论内容" Display="Dynamic" /></p>
    <p>评分：<asp:DropDownList ID="DDLScore" runat="server">
            <asp:ListItem Value="1" Text="好评" />
            <asp:ListItem Value="2" Text="中评" />
            <asp:ListItem Value="3" Text="差评" />
        </asp:DropDownList></p>
    <asp:Button ID="Button1" runat="server" Text="发表评论" OnClick="Button1_Click" />
</form>
</body>
</html>
