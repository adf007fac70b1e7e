<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bdsq_hzbjp_xwh1" %>
<%@ Import Namespace="System.Data" %>
<html><head><title>校学位委员会表决汇总表</title></head>
<body><form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table border="1" cellspacing="0">
<tr><th>序号</th><th>姓名</th><th>申请学科专业</th><th>同意</th><th>不同意</th><th>弃权</th></tr>
<% int n = 0; if (ds.Tables.Count > 0) foreach (DataRow dr in ds.Tables[0].Rows) { n++; %><tr><td><%= n %></td><td><%= dr["xm"] %></td><td><%= dr["sqxkzymc"] %></td><td><%= dr[0] %></td><td><%= dr[1] %></td><td><%= dr[2] %></td></tr><% } %>
</table>
<asp:Label id="Label1" runat="server">签字:</asp:Label> <asp:Label id="lblprinttime" runat="server" />
</form></body></html>
