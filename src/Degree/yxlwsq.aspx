<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.ThesisApplicationPage" %>
<html><head><title>优秀学位论文申请</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table border="1">
<tr><td>学号</td><td><asp:Label id="StudentIdLabel" runat="server" /></td><td>姓名</td><td><asp:Label id="NameLabel" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:Label id="MajorLabel" runat="server" /></td><td>研究方向</td><td><asp:Label id="ResearchDirectionLabel" runat="server" /></td></tr>
<tr><td>学位级别</td><td><asp:Label id="DegreeLevelLabel" runat="server" /></td><td>导师</td><td><asp:Label id="SupervisorLabel" runat="server" /></td></tr>
<tr><td>院系</td><td colspan="3"><asp:Label id="DepartmentLabel" runat="server" /></td></tr>
<tr><td>论文内容</td><td colspan="3"><asp:TextBox id="ThesisContentTextBox" runat="server" TextMode="MultiLine" Rows="10" Columns="60" /></td></tr>
</table>
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
</form>
</body></html>
