<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.byzInfoList" %>
<html>
<head><title>毕业证信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
