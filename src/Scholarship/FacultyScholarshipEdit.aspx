<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.FacultyScholarshipEdit" %>
<html><head><title>院系奖学金登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" />
<table>
<tr><td>学号</td><td><asp:TextBox id="StudentIdBox" runat="server" AutoPostBack="True" /></td><td>姓名</td><td><asp:TextBox id="StudentNameBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>院系</td><td><asp:TextBox id="CollegeNameBox" runat="server" ReadOnly="True" /></td><td>专业</td><td><asp:TextBox id="MajorNameBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>奖励等级</td><td><asp:DropDownList id="AwardLevelList" runat="server" /></td><td>金额</td><td><asp:TextBox id="AmountBox" runat="server" /></td></tr>
<tr><td>获奖时间</td><td><asp:TextBox id="AwardDateBox" runat="server" /></td><td>备注</td><td><asp:TextBox id="RemarkBox" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="FacultyScholarshipList.aspx">返回</asp:HyperLink>
</form>
</body></html>
