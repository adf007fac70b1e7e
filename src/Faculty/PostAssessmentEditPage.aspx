<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.PostAssessmentEditPage" %>
<html><head><title>岗位考核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:Label id="lblStudentId" runat="server" /></td><td>姓名</td><td><asp:Label id="lblStudentName" runat="server" /></td></tr>
<tr><td>专业</td><td><asp:Label id="lblMajor" runat="server" /></td><td>岗位类型</td><td><asp:Label id="lblPostType" runat="server" /></td></tr>
<tr><td>聘用起止</td><td><asp:Label id="lblPeriod" runat="server" /></td><td>岗位工作内容</td><td><asp:Label id="lblDuties" runat="server" /></td></tr>
<tr><td>综合评价(总分)</td><td><asp:TextBox id="txtTotalScore" runat="server" /></td><td>评价等级</td><td><asp:DropDownList id="drpGrade" runat="server" /></td></tr>
<tr><td>能否胜任</td><td colspan="3"><asp:DropDownList id="drpAnnualStatus" runat="server"><asp:ListItem Value="能">能</asp:ListItem><asp:ListItem Value="不能">不能</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>其他意见</td><td colspan="3"><asp:TextBox id="txtOtherComments" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtRemark" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="PostAssessmentPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
