<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englishArchiveMarkQuery" %>
<html>
<head><title>英语归档成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
