<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.dyxwsbPrint" %>
<html><head><title>讨论学位申报表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table border="1">
<tr><td>学号</td><td>姓名</td><td>性别</td><td>学位类型</td><td>专业</td><td>导师</td><td>论文题目</td></tr>
<% foreach (System.Data.DataRow r in ReportTable.Rows) { %>
<tr><td><%= r["xh"] %></td><td><%= r["xm"] %></td><td><%= r["xb"] %></td><td><%= r["xwlx"] %></td><td><%= r["zymc"] %></td><td><%= r["dsxm"] %></td><td><%= r["lwtm"] %></td></tr>
<% } %>
</table>
<asp:Label id="Label1" runat="server">打印时间:</asp:Label><asp:Label id="lblprinttime" runat="server" /> <asp:Label id="Label3" runat="server" />
</form>
</body></html>
