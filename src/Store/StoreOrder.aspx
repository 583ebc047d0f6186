<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StoreOrder.aspx.cs" Inherits="StoreOrder" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>填写订单</title></head>
<body>
<form id="form1" runat="server">
    <h2>填写订单</h2>
    <p><asp:Label ID="Label1" runat="server" ForeColor="Red" /></p>
    <table>
        <tr><td>收货人：</td><td><asp:TextBox ID="Receiver" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="Receiver" ErrorMessage="请填写收货人" Display="Dynamic" /></td></tr>
        <tr><td>收货地址：</td><td><asp:DropDownList ID="dddizhi" runat="server" AutoPostBack="true" OnSelectedIndexChanged="dddizhi_SelectedIndexChanged" /><br />
            <asp:TextBox ID="Jiedao" runat="server" Width="300" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="Jiedao" ErrorMessage="请填写收货地址" Display="Dynamic" />
            <asp:CheckBox ID="cbAdd" runat="server" Text="保存为我的收货地址" /></td></tr>
        <tr><td>电子邮件：</td><td><asp:TextBox ID="Email" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="Email" ErrorMessage="请填写电子邮件" Display="Dynamic" /></td></tr>
        <tr><td>付款方式：</td><td><asp:DropDownList ID="Payment" runat="server" /></td></tr>
        <tr><td>发票信息：</td><td><asp:TextBox ID="Invoice" runat="server" TextMode="MultiLine" Rows="3" />
            <asp:CheckBox ID="Invoiceneeds" runat="server" Text="需要发票" /></td></tr>
        <tr><td>送货时间：</td><td><asp:DropDownList ID="Deliverytime" runat="server">
                <asp:ListItem Value="1" Text="工作日、双休日与假日均可送货" />
                <asp:ListItem Value="2" Text="只双休日、假日送货" />
                <asp:ListItem Value="3" Text="只工作日送货" />
            </asp:DropDownList></td></tr>
        <tr><td>联系电话：</td><td><asp:TextBox ID="Phone" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="Phone" ErrorMessage="请填写联系电话" Display="Dynamic" /></td></tr>
        <tr><td>邮政编码：</td><td><asp:TextBox ID="ZipCode" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="ZipCode" ErrorMessage="请填写邮政编码" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="ZipCode" ValidationExpression="\d{6}" ErrorMessage="邮政编码为6位数字" Display="Dynamic" /></td></tr>
        <tr><td>手机：</td><td><asp:TextBox ID="Mobile" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="Mobile" ErrorMessage="请填写手机号码" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="Mobile" ValidationExpression="1\d{10}" ErrorMessage="手机号码为11位数字" Display="Dynamic" /></td></tr>
        <tr><td>送货方式：</td><td><asp:DropDownList ID="Delivery" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Delivery" ErrorMessage="请选择送货方式" Display="Dynamic" /></td></tr>
    </table>
    <asp:Literal ID="ModelHtml" runat="server" />
    <div id="DelivDates" runat="server">送达日期：<asp:TextBox ID="txtDatas" runat="server" /></div>
    <div id="DelivTimes" runat="server">送达时间：<asp:RadioButtonList ID="rblTime" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="普通服务" Text="普通服务" Selected="True" />
            <asp:ListItem Value="定点服务" Text="定点服务（加收10元）" />
        </asp:RadioButtonList>
        <asp:TextBox ID="txtTimes" runat="server" />
        <asp:HiddenField ID="hf" runat="server" /></div>
    <asp:HiddenField ID="ddPack" runat="server" />
    <asp:Button ID="Button1" runat="server" Text="提交订单" OnClick="Button1_Click" />
</form>
</body>
</html>
