<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.ReviewViewPage" %>
<html><head><title>中期筛选登记表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table border="1">
<tr><td><asp:Label id="Label1" runat="server">学号</asp:Label></td><td><asp:Label id="lblxh" runat="server" /></td><td><asp:Label id="Label2" runat="server">姓名</asp:Label></td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server">导师</asp:Label></td><td><asp:Label id="lblds" runat="server" /></td><td><asp:Label id="Label4" runat="server">专业</asp:Label></td><td><asp:Label id="lblzy" runat="server" /></td></tr>
<tr><td><asp:Label id="Label5" runat="server">研究方向</asp:Label></td><td colspan="3"><asp:Label id="lblyjfx" runat="server" /></td></tr>
<tr><td>奖励处分</td><td colspan="3"><asp:TextBox id="txtjscf" runat="server" TextMode="MultiLine" /><asp:TextBox id="TextBox1" runat="server" Visible="False" /></td></tr>
<tr><td>政治思想表现</td><td colspan="3"><asp:TextBox id="txtzzsxbx" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td><asp:Label id="Label9" runat="server">已修学位课学分</asp:Label></td><td><asp:Label id="lblyxxwxf" runat="server" /></td><td><asp:Label id="Label10" runat="server">已修总学分</asp:Label></td><td><asp:Label id="lblyxzxf" runat="server" /></td></tr>
<tr><td><asp:Label id="Label11" runat="server">未修学位课学分</asp:Label></td><td><asp:Label id="lblwxxwxf" runat="server" /></td><td><asp:Label id="Label12" runat="server">未修学分总数</asp:Label></td><td><asp:Label id="lblwxxfzs" runat="server" /></td></tr>
<tr><td>教学实践</td><td><asp:TextBox id="txtjxsj" runat="server" /></td><td>社会实践</td><td><asp:TextBox id="txtshsj" runat="server" /></td></tr>
<tr><td>学术活动</td><td><asp:TextBox id="txtxshd" runat="server" /></td><td><asp:Label id="Label6" runat="server">学位论文开题成绩</asp:Label></td><td><asp:Label id="lblxwlwktcj" runat="server" /></td></tr>
<tr><td>必修课程成绩</td><td colspan="3"><asp:TextBox id="txtbxkccj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>论文及科研成果</td><td colspan="3"><asp:TextBox id="txtkycg" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>导师意见</td><td colspan="3"><asp:TextBox id="txtdsyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>考核组评语</td><td colspan="3"><asp:TextBox id="txtjbyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:TextBox id="TextBox2" runat="server" Visible="False" /><asp:TextBox id="TextBox3" runat="server" Visible="False" /><asp:TextBox id="TextBox4" runat="server" Visible="False" /><asp:TextBox id="TextBox5" runat="server" Visible="False" />
<asp:TextBox id="TextBox6" runat="server" Visible="False" /><asp:TextBox id="TextBox7" runat="server" Visible="False" /><asp:TextBox id="TextBox8" runat="server" Visible="False" />
<asp:LinkButton id="linkClose" runat="server">关闭</asp:LinkButton>
</form>
</body></html>
