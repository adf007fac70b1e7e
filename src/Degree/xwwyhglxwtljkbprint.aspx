<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwwyhglxwtljkbprint" %>
<html><head><title>学位简况表</title></head>
<body>
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<asp:Label id="Label1" runat="server">打印时间:</asp:Label><asp:Label id="lblprinttime" runat="server" />
<table border="1" cellspacing="0">
<tr><th>学号</th><th>姓名</th><th>学位类型</th><th>专业</th><th>导师</th><th>论文题目</th><th>答辩成绩</th><th>出席人数</th><th>同意人数</th><th>分委员会意见</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><%= r["xh"] %></td><td><%= r["xm"] %></td><td><%= r["xwlx"] %></td><td><%= r["zymc"] %></td><td><%= r["dsxm"] %></td><td><%= r["lwtm"] %></td><td><%= r["lwdbcj"] %></td><td><%= r["cxrs"] %></td><td><%= r["tyrs"] %></td><td><%= r["xwsyyf"] %></td></tr>
<% } %>
</table>
<asp:Label id="Label3" runat="server">校学位评定委员会</asp:Label>
</body></html>
