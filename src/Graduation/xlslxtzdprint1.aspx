<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.GraduationNoticePrintDetailPage" %>
<html><head><title>学历生离校通知单</title></head>
<body onload="window.print()">
<% foreach (string id in StudentIds) { xjdetail = StudentRecord.GetDetails(id); %>
<div style="page-break-after:always">
<h3>研究生离校通知单</h3>
<p>学号:<%= Server.HtmlEncode(xjdetail.xh) %> 姓名:<%= Server.HtmlEncode(xjdetail.xm) %> 性别:<%= Server.HtmlEncode(xjdetail.xb) %></p>
<p>院系:<%= Server.HtmlEncode(xjdetail.yxsh) %> 专业:<%= Server.HtmlEncode(xjdetail.zydm) %> 入学日期:<%= Server.HtmlEncode(xjdetail.rxrq) %> 毕业时间:<%= Server.HtmlEncode(xjdetail.bysj) %></p>
</div>
<% } %>
<%= OutputBuffer.ToString() %>
</body></html>
