<%-- 登录的简易替身：真正的登录是本代码之外的服务。按用户表中的用户名与密码登录，然后返回 ReturnUrl。 --%>
<%@ Page Language="C#" %>
<script runat="server">
    protected void Login_Click(object sender, EventArgs e)
    {
        if (ZoomLa.Common.SqlHelper.Query("SELECT UserID FROM Users WHERE UserName=@p0 AND UserPwd=@p1", UserName.Text, UserPwd.Text).Rows.Count > 0)
        {
            FormsAuthentication.RedirectFromLoginPage(UserName.Text, false);
        }
        else
        {
            Message.Text = "用户名或密码错误!";
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>用户登录</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="Message" runat="server" ForeColor="Red" /></p>
    <p>用户名：<asp:TextBox ID="UserName" runat="server" /></p>
    <p>密码：<asp:TextBox ID="UserPwd" runat="server" TextMode="Password" /></p>
    <asp:Button ID="Login" runat="server" Text="登录" OnClick="Login_Click" />
</form>
</body>
</html>
