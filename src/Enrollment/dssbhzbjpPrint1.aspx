<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dssbhzbjpPrint1" %>
<html><head><title>导师申请表决汇总表</title></head>
<body onload="window.print()"><form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table border="1" cellspacing="0">
<tr><td>序号</td><td>姓名</td><td>申请学科专业</td><td>同意</td><td>不同意</td><td>弃权</td></tr>
<% if (ReportData.Tables.Count > 0) { int n = 0; foreach (System.Data.DataRow dr in ReportData.Tables[0].Rows) { n++; %>
<tr><td><%= n %></td><td><%= Server.HtmlEncode(dr["xm"].ToString()) %></td><td><%= Server.HtmlEncode(dr["sqxkzymc"].ToString()) %></td><td><%= Server.HtmlEncode(dr["fwhbjty"].ToString()) %></td><td><%= Server.HtmlEncode(dr["fwhbjbty"].ToString()) %></td><td><%= Server.HtmlEncode(dr["fwhbjqq"].ToString()) %></td></tr>
<% } } %>
</table>
<asp:Label id="Label1" runat="server">打印日期:</asp:Label><asp:Label id="lblprinttime" runat="server" />
</form></body></html>
