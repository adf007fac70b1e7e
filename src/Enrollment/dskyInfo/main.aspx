<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.MainPage" %>
<html><head><title>博士生导师科研信息</title></head>
<body><% string id = Server.UrlEncode(Request.QueryString["dsbh"]); %>
<a href="dskyInfoBs1.aspx?id=<%=id%>" target="dskyBody">基本情况</a><br>
</body></html>
