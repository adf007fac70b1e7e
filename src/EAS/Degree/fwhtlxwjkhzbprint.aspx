<%@ Page Language="C#" AutoEventWireup="false" Inherits="EAS.Degree.DegreeCommitteeReportPrintPage" %>
<html><head><title>分委员会讨论学位简况汇总表</title></head>
<body>
<h3>学位评定分委员会讨论学位汇总表</h3>
<asp:Label id="Label1" runat="server" /> 打印时间:<asp:Label id="lblprinttime" runat="server" />
<table border="1" cellspacing="0">
<tr><th>分委员会</th><th>建议授予硕士</th><th>建议授予博士</th><th>全票通过硕士</th><th>全票通过博士</th><th>非全票通过硕士</th><th>非全票通过专业学位硕士</th><th>非全票通过博士</th><th>全票通过博士名单</th></tr>
<% if (SummaryDataSet.Tables.Count > 0) foreach (System.Data.DataRow r in SummaryDataSet.Tables[0].Rows) { %>
<tr><td><%= r["xwhmc"] %></td><td><%= r["tgss"] %></td><td><%= r["tgbs"] %></td><td><%= r["qptgss"] %></td><td><%= r["qptgbs"] %></td><td><%= r["fqptgss"] %></td><td><%= r["fqptgfxlss"] %></td><td><%= r["fqptgbs"] %></td><td><%= r["hqptgbs"] %></td></tr>
<% } %>
</table>
</body></html>
