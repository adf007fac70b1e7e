<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Err" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>出错</title></head>
<body>
	<h3><asp:Label id="lblTitle" runat="server" /></h3>
	<p>系统出错, 请<a href="login.aspx" target="_top">重新登录</a>或与管理员联系。</p>
</body>
</html>
