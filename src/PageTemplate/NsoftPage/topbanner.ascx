<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.PageTemplate.NsoftPage.topbanner" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>topbanner</title></head>
<body style="margin:0;background:#2f5f9f;color:#fff">
	<h2 style="margin:12px"><%= Nsoft.Common.PageBase.ApplicationTitle %>研究生管理系统</h2>
	<div style="position:absolute;right:12px;top:20px">当前用户: <%= Server.HtmlEncode(ts.IsNull(Session["Gmis_LoginUserName"], "").ToString()) %></div>
</body>
</html>
