<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.jsbjpPrint1" %>
<html><head><title>指导教师表决票</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server">指导教师表决票</asp:Label></h3>
<asp:Label id="Label1" runat="server" />
<table border="1" cellspacing="0">
<tr><td>姓名</td><td>申请学科专业</td><td>同意</td><td>不同意</td><td>弃权</td></tr>
<% if (ds.Tables.Count > 0) foreach (System.Data.DataRow r in ds.Tables[0].Rows) { %>
<tr><td><%= r["xm"] %></td><td><%= r["sqxkzymc"] %></td><td></td><td></td><td></td></tr>
<% } %>
</table>
打印时间:<asp:Label id="lblprinttime" runat="server" />
</form>
</body></html>
