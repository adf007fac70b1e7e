<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.ssdssqbhzprint" %>
<html><head><title>硕士生指导教师申请材料审核汇总表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server">硕士生指导教师申请材料审核汇总表</asp:Label></h3>
<asp:Label id="lblNum" runat="server" />
<table border="1" cellspacing="0">
<tr><td>姓名</td><td>申请学科专业</td><td>专业技术职务</td><td>最高学位</td><td>著作(部/排名)</td><td>教材(部/排名)</td><td>论文(国外/国内/总数/第一作者)</td><td>国家级获奖(次/等级/排名)</td><td>省部级获奖</td><td>其他获奖</td><td>承担国家级项目(项/经费)</td><td>省部级项目</td><td>其他项目</td><td>完成工程(国家/省部/其他)</td><td>分委会同意/总数</td></tr>
<% if (ds.Tables.Count > 0) foreach (System.Data.DataRow r in ds.Tables[0].Rows) { %>
<tr><td><%= r["xm"] %></td><td><%= r["sqxkzymc"] %></td><td><%= r["zyjszw"] %></td><td><%= r["zgxw"] %></td><td><%= r["cbzz1"] %>/<%= r["cbzz2"] %></td><td><%= r["cbjc1"] %>/<%= r["cbjc2"] %></td><td><%= r["fblw1"] %>/<%= r["fblw2"] %>/<%= r["fblw3"] %>/<%= r["fblw4"] %></td><td><%= r["hjgj1"] %>/<%= r["hjgj2"] %>/<%= r["hjgj3"] %></td><td><%= r["hjsb1"] %>/<%= r["hjsb2"] %>/<%= r["hjsb3"] %></td><td><%= r["hjqt1"] %>/<%= r["hjqt2"] %>/<%= r["hjqt3"] %></td><td><%= r["cdxmgj1"] %>/<%= r["cdxmgj2"] %></td><td><%= r["cdxmsb1"] %>/<%= r["cdxmsb2"] %></td><td><%= r["cdxmqt1"] %>/<%= r["cdxmqt2"] %></td><td><%= r["wcxmgj"] %>/<%= r["wcxmsb"] %>/<%= r["wcxmqt"] %></td><td><%= r["fwhbjty"] %>/<%= r["fwhbjzs"] %></td></tr>
<% } %>
</table>
打印时间:<asp:Label id="lblprinttime" runat="server" />
</form>
</body></html>
