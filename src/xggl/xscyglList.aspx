<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xggl.xscylist" %>
<html><head><title>学生创业</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body></html>
