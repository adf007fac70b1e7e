<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.gghcjjs_popwin" %>
<html><head><title>计算规格化成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="ProgressTable" runat="server" visible="false"><tr><td><asp:Image id="Image1" runat="server" ImageUrl="../Images/logo2.jpg" /><asp:Image id="Image2" runat="server" ImageUrl="../Images/ProgressSmall.gif" /></td></tr></table>
<script type="text/javascript">window.returnValue = '<%= returnvalue %>'; window.close();</script>
</form>
</body></html>
