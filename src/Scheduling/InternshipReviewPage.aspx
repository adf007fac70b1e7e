<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.InternshipReviewPage" %>
<html>
<head><title>社会实践考核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学生</td><td><asp:Label id="studentNoLabel" runat="server" /></td><td>院系</td><td><asp:Label id="lblyx" runat="server" /></td></tr>
<tr><td>实践类别</td><td colspan="3"><asp:DropDownList id="practiceTypeDrop" runat="server"><asp:ListItem Value="10">社会实践</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>实践形式</td><td><asp:TextBox id="practiceHoursBox" runat="server" ReadOnly="True" /></td><td>实践总学时</td><td><asp:TextBox id="totalHoursBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>起止时间</td><td colspan="3"><asp:TextBox id="startDateBox" runat="server" ReadOnly="True" /> 至 <asp:TextBox id="endDateBox" runat="server" ReadOnly="True" /></td></tr>
<tr><td>实践内容</td><td colspan="3"><asp:TextBox id="practiceContentBox" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>个人实践小结</td><td colspan="3"><asp:TextBox id="practiceScoreBox" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>指导教师意见</td><td colspan="3"><asp:TextBox id="mentorOpinionBox" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>院系意见</td><td colspan="3"><asp:TextBox id="reviewOpinionBox" runat="server" TextMode="MultiLine" /><asp:TextBox id="collegeOpinionBox" runat="server" Visible="False" /></td></tr>
<tr><td>成绩</td><td colspan="3"><asp:DropDownList id="practiceGradeDrop" runat="server">
	<asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>中等</asp:ListItem><asp:ListItem>及格</asp:ListItem><asp:ListItem>不合格</asp:ListItem><asp:ListItem>未审核</asp:ListItem>
</asp:DropDownList></td></tr>
</table>
<input id="cmdQuery" type="image" alt="查询" runat="server" visible="false" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="shsjshlist.aspx">返回</asp:HyperLink>
</form>
</body>
</html>
