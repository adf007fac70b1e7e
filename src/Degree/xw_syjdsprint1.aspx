<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xw_syjdsprint1" %>
<html><head><title>学位授予决定书</title></head>
<body>
<form id="Form1" method="post" runat="server">
<% foreach (System.Data.DataRow r in ds.Tables[0].Rows) { %>
<div class="zsmb<%= zsmb %>" style="page-break-after:always">
<p>学位证号: <%= r["xwzh"] %></p>
<p><%= r["xm"] %>, <%= r["jg"] %>人, 在<%= r["yxmc"] %><%= r["zymc"] %>专业(<%= r["mlmc"] %>)完成学业, 于<%= r["lwdbrq"] %>通过论文答辩, 经审核, 决定授予学位。</p>
<p>授予日期: <%= r["sxwrq"] %> (<%= r["syrq"] %>)</p>
</div>
<% } %>
</form>
</body></html>
