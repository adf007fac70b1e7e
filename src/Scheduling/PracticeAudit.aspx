<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.PracticeAudit" %>
<html>
<head><title>实践审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
