<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ReportReviewDsPage" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html>
<head><title>学术报告导师审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>报告时间</td><td><asp:Label id="TimeLabel" runat="server" /><igtxt:WebDateTimeEdit id="TimeInput" runat="server" Visible="False" /></td><td>地点</td><td><asp:Label id="PlaceLabel" runat="server" /></td></tr>
<tr><td>参加人员</td><td><asp:Label id="CreatorLabel" runat="server" /></td><td>报告题目</td><td><asp:Label id="TitleLabel" runat="server" /></td></tr>
<tr><td>报告内容</td><td colspan="3"><asp:TextBox id="ReportContentBox" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr><td>指导教师意见</td><td colspan="3"><asp:TextBox id="LeaderOpinionBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>院系意见</td><td colspan="3"><asp:TextBox id="DeptOpinionBox" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>成绩</td><td colspan="3"><asp:DropDownList id="ResultDropDown" runat="server">
	<asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>中等</asp:ListItem><asp:ListItem>及格</asp:ListItem><asp:ListItem>不合格</asp:ListItem><asp:ListItem>未审核</asp:ListItem>
</asp:DropDownList></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="xsbglist_dssh.aspx">返回</asp:HyperLink>
</form>
</body>
</html>
