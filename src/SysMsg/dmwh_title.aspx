<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_title" %>
<html><head><title>代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>标准代码维护</h3>
<p>请在左边选择要维护的代码表。</p>
</form>
</body></html>
