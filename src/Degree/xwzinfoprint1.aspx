<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwzinfoprint1" %>
<html><head><title>学位证书</title></head>
<body>
<% foreach (System.Data.DataRow r in ds.Tables[0].Rows) { %>
<div style="page-break-after:always">
<p><%= r["xm"] %>, <%= r["xb"] %>, <%= r["csnf1"] %>年<%= r["csyf1"] %>月<%= r["csr1"] %>日生。在<%= r["xxmc1"] %><%= r["zymc1"] %>专业<% if (zsmb == "2") { %>完成了博士学位的课程学习和论文答辩<% } else { %>完成了硕士学位的课程学习和论文答辩<% } %>, 成绩合格。根据《中华人民共和国学位条例》的规定, 授予<%= r["xwzy1"] %><%= zsmb == "2" ? "博士" : "硕士" %>学位。</p>
<p>(<%= r["mlmc1"] %>)</p>
<p>证书编号: <%= r["xwzh"] %></p>
<p><%= r["sxwrq1"] %></p>
</div>
<% } %>
</body></html>
