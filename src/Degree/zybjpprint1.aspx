<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.zybjpprint1" %>
<html><head><title>专业表决票</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table border="1">
<tr><td>学号</td><td>姓名</td><td>专业</td><td>同意</td><td>不同意</td><td>弃权</td></tr>
<% if (ds.Tables.Count > 0) foreach (System.Data.DataRow r in ds.Tables[0].Rows) { %>
<tr><td><%= r["xh"] %></td><td><%= r["xm"] %></td><td><%= r["zymc"] %></td><td></td><td></td><td></td></tr>
<% } %>
</table>
<asp:Label id="Label1" runat="server" /> <asp:Label id="lblqm" runat="server" />
</form>
</body></html>
