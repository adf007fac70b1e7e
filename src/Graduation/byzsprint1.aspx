<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.byzsprint1" %>
<html><head><title>毕业证书</title></head>
<body onload="window.print()">
<%-- select * 已带 xj 的 zymc, xz 两列, 子查询算出的专业简称和学制在 zymc1, xz1 --%>
<% foreach (System.Data.DataRow dr in ReportDataSet.Tables[0].Rows) { %>
<div class="mb<%= Server.HtmlEncode(TemplateType) %>" style="page-break-after:always">
<p>研究生 <%= Server.HtmlEncode(dr["xm"].ToString()) %>, 性别 <%= Server.HtmlEncode(dr["xb"].ToString()) %>, 于 <%= Server.HtmlEncode(dr["rxrq"] is DateTime ? ((DateTime)dr["rxrq"]).ToString("yyyy年M月") : "") %> 至 <%= Server.HtmlEncode(dr["bysj"] is DateTime ? ((DateTime)dr["bysj"]).ToString("yyyy年M月") : "") %>
在 <%= Server.HtmlEncode(dr["zymc1"].ToString()) %> 专业学习, 学制 <%= Server.HtmlEncode(dr["xz1"].ToString()) %> 年, 准予毕业。</p>
<p>证书编号: <%= Server.HtmlEncode(dr["byzh"].ToString()) %></p>
</div>
<% } %>
</body></html>
