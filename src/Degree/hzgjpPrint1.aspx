<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.hzgjpPrint1" %>
<html><head><title>汇总表决票</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table border="1">
<tr><td>学号</td><td>姓名</td><td>学位类型</td><td>专业</td><td>论文题目</td><td>同意</td><td>不同意</td><td>弃权</td></tr>
<% if (Data.Tables.Count > 0) foreach (System.Data.DataRow r in Data.Tables[0].Rows) { %>
<tr><td><%= r["xh"] %></td><td><%= r["xm"] %></td><td><%= r["xwlx"] %></td><td><%= r["zymc"] %></td><td><%= r["lwtm"] %></td><td></td><td></td><td></td></tr>
<% } %>
</table>
<asp:Label id="Label1" runat="server">学位评定委员会主席签名:</asp:Label> <asp:Label id="Label3" runat="server" />
</form>
</body></html>
