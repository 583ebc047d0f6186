<%-- 在线支付的简易替身：真正的支付是本代码之外的计费服务。只显示订单号，并总是回答订单未支付。 --%>
<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>在线支付</title></head>
<body>
    <p>订单号：<%= HttpUtility.HtmlEncode(Request.QueryString["OrderCode"]) %></p>
    <p>支付状态：未支付</p>
</body>
</html>
