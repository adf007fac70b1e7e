<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CreditAuditPage" %>
<html><head><title>中期筛选审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table border="1">
<tr><td>学号</td><td><asp:Label id="StudentIdLabel" runat="server" /></td><td>姓名</td><td><asp:Label id="StudentNameLabel" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:Label id="TutorLabel" runat="server" /></td><td>专业</td><td><asp:Label id="MajorLabel" runat="server" /></td></tr>
<tr><td>研究方向</td><td colspan="3"><asp:Label id="ResearchDirectionLabel" runat="server" /></td></tr>
<tr><td><asp:Label id="Label1" runat="server">奖励处分</asp:Label></td><td colspan="3"><asp:TextBox id="TxtRewardPenalty" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label2" runat="server">政治思想表现</asp:Label></td><td colspan="3"><asp:TextBox id="TxtElectiveCredit" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label3" runat="server">实践环节</asp:Label></td><td colspan="3">教学实践:<asp:TextBox id="TxtTeachingScore" runat="server" Width="80" /> 社会实践:<asp:TextBox id="TxtReviewScore" runat="server" Width="80" /> 学术报告:<asp:TextBox id="TxtActivityScore" runat="server" Width="80" /></td></tr>
<tr><td><asp:Label id="Label4" runat="server">学分</asp:Label></td><td colspan="3">已修学位课学分:<asp:Label id="RequiredDegreeCreditsLabel" runat="server" /> 已修总学分:<asp:Label id="ElectiveCreditsLabel" runat="server" /> 未修学位课学分:<asp:Label id="MissingDegreeCreditsLabel" runat="server" /> 未修学分总数:<asp:Label id="MissingTotalCreditsLabel" runat="server" /></td></tr>
<tr><td><asp:Label id="Label5" runat="server">必修课程成绩</asp:Label></td><td colspan="3"><asp:TextBox id="TxtRequiredCourseScore" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label6" runat="server">论文及科研成果</asp:Label></td><td colspan="3"><asp:TextBox id="TxtResearchAchievement" runat="server" Width="400" /></td></tr>
<tr><td><asp:Label id="Label9" runat="server">开题成绩</asp:Label></td><td colspan="3"><asp:TextBox id="TxtThesisScore" runat="server" Width="80" /></td></tr>
<tr><td><asp:Label id="Label10" runat="server">导师意见</asp:Label></td><td colspan="3"><asp:TextBox id="TxtTutorOpinion" runat="server" TextMode="MultiLine" Width="400" /></td></tr>
<tr><td><asp:Label id="Label11" runat="server">考核组评语</asp:Label></td><td colspan="3"><asp:TextBox id="TxtSupervisorOpinion" runat="server" TextMode="MultiLine" Width="400" /></td></tr>
<tr><td><asp:Label id="Label12" runat="server">考核等级</asp:Label></td><td><asp:DropDownList id="AssessmentGradeDropDown" runat="server"><asp:ListItem Value="优秀">优秀</asp:ListItem><asp:ListItem Value="良好">良好</asp:ListItem><asp:ListItem Value="合格">合格</asp:ListItem><asp:ListItem Value="不合格">不合格</asp:ListItem></asp:DropDownList></td>
<td>备注</td><td><asp:TextBox id="TxtRemark" runat="server" /></td></tr>
</table>
<asp:TextBox id="TextBox1" runat="server" Visible="False" /><asp:TextBox id="TextBox2" runat="server" Visible="False" /><asp:TextBox id="TextBox3" runat="server" Visible="False" /><asp:TextBox id="TextBox4" runat="server" Visible="False" />
<asp:TextBox id="TextBox5" runat="server" Visible="False" /><asp:TextBox id="TextBox6" runat="server" Visible="False" /><asp:TextBox id="TextBox7" runat="server" Visible="False" /><asp:TextBox id="TextBox8" runat="server" Visible="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkExit" runat="server">返回</asp:LinkButton>
</form>
</body></html>
