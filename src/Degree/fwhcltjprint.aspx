<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DiscussionStatsPrint" %>
<html><head><title>讨论材料统计表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table border="1">
<tr><td>学号</td><td>姓名</td><td>学位类型</td><td>专业</td><td>导师</td><td>论文题目</td><td>有效学分</td><td>总学分</td><td>最高分</td><td>最低分</td><td>平均分</td><td>答辩成绩</td><td>答辩委员会参加/同意/不同意/弃权</td><td>建议</td><td>应到</td><td>出席</td><td>同意</td><td>不同意</td><td>弃权</td><td>分委员会建议</td></tr>
<% if (ResultData.Tables.Count > 0) foreach (System.Data.DataRow r in ResultData.Tables[0].Rows) { %>
<tr><td><%= r["xh"] %></td><td><%= r["xm"] %></td><td><%= r["xwlx"] %></td><td><%= r["zymc"] %></td><td><%= r["dsxm"] %></td><td><%= r["lwtm"] %></td><td><%= r["yxxf"] %></td><td><%= r["yxxf1"] %></td><td><%= r["zgf"] %></td><td><%= r["zdf"] %></td><td><%= r["pjf"] %></td><td><%= r["lwdbcj"] %></td><td><%= r["dbwyhcjrs"] %>/<%= r["dbwyhtyrs"] %>/<%= r["dbwyhbtyrs"] %>/<%= r["dbwyhqqrs"] %></td><td><%= r["xwsyyf"] %></td><td><%= r["ydrs"] %></td><td><%= r["cxrs"] %></td><td><%= r["tyrs"] %></td><td><%= r["btyrs"] %></td><td><%= r["qqrs"] %></td><td><%= r["xwsyyf1"] %></td></tr>
<% } %>
</table>
<asp:Label id="Label1" runat="server">打印时间:</asp:Label><asp:Label id="lblprinttime" runat="server" />
</form>
</body></html>
