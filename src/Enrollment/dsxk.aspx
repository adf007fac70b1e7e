<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dsxk" %>
<html><head><title>研究生指导教师列表</title></head>
<body><form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblbt" runat="server" /></h3>
<table border="1" cellspacing="0">
<tr><td>从事专业</td><td>导师编号</td><td>姓名</td><td>性别</td><td>职称</td><td>导师类别</td></tr>
<% foreach (System.Data.DataRow row in dt.Rows) { %>
<tr><td><%= Server.HtmlEncode(row["zymc"].ToString()) %></td><td><%= Server.HtmlEncode(row["dsbh"].ToString()) %></td><td><%= Server.HtmlEncode(row["dsxm"].ToString()) %></td><td><%= Server.HtmlEncode(row["xb"].ToString()) %></td><td><%= Server.HtmlEncode(row["jszc"].ToString()) %></td><td><%= Server.HtmlEncode(row["dslb"].ToString()) %></td></tr>
<% } %>
</table>
</form></body></html>
