<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bdsqxwbjp1" %>
<%@ Import Namespace="System.Data" %>
<html><head><title>博士生指导教师学位委员会表决票</title></head>
<body><form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server">博士生指导教师学位委员会表决票</asp:Label></h3>
<table border="1" cellspacing="0">
<tr><th>序号</th><th>姓名</th><th>申请学科专业</th><th>同意</th><th>不同意</th><th>弃权</th></tr>
<% int n = 0; if (ds.Tables.Count > 0) foreach (DataRow dr in ds.Tables[0].Rows) { n++; %><tr><td><%= n %></td><td><%= dr["xm"] %></td><td><%= dr["sqxkzymc"] %></td><td><%= dr[0] %></td><td><%= dr[1] %></td><td><%= dr[2] %></td></tr><% } %>
</table>
<asp:Label id="Label1" runat="server">签字:</asp:Label> <asp:Label id="Label3" runat="server">日期:</asp:Label> <asp:Label id="lblprinttime" runat="server" />
</form></body></html>
