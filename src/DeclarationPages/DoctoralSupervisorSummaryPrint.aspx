<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.DoctoralSupervisorSummaryPrint" %>
<%@ Import Namespace="System.Data" %>
<html><head><title>博士生指导教师申请材料汇总表</title></head>
<body><form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3> <asp:Label id="lblNum" runat="server" />
<% string[] cols = {"xm","sqxkzymc","csrq","cbzz1","cbzz2","cbjc1","cbjc2","fblw1","fblw2","fblw3","fblw4","hjgj1","hjgj2","hjgj3","hjsb1","hjsb2","hjsb3","hjqt1","hjqt2","hjqt3","cdxmgj1","cdxmgj2","cdxmsb1","cdxmsb2","cdxmjj1","cdxmjj2","wcxmgj1","wcxmgj2","wcxmsb1","wcxmsb2","wcxmjj1","wcxmjj2","mqcdxmgj1","mqcdxmgj2","mqcdxmgj3","mqcdxmsb1","mqcdxmsb2","mqcdxmsb3","mqcdxmjj1","mqcdxmjj2","mqcdxmjj3","xzzdbsqk","jsnzsssqk","bskc","sskc","fwhbjty","fwhbjzs"}; %>
<table border="1" cellspacing="0">
<tr><% foreach (string c in cols) { %><th><%= c %></th><% } %></tr>
<% if (results.Tables.Count > 0) foreach (DataRow dr in results.Tables[0].Rows) { %><tr><% foreach (string c in cols) { %><td><%= dr.Table.Columns.Contains(c) ? dr[c].ToString() : "" %></td><% } %></tr><% } %>
</table>
打印时间:<asp:Label id="lblprinttime" runat="server" />
</form></body></html>
