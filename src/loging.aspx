<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.loging" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>正在登录</title></head>
<body>
	<p align="center"><img id="lnkEmpPic" runat="server" alt="" src="" visible="false"> 正在登录, 请稍候...</p>
</body>
</html>
