<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.ThesisDetailPage" %>
<html><head><title>分委员会讨论材料明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>学号</td><td><asp:TextBox id="StudentId" runat="server" ReadOnly="True" /></td><td>姓名</td><td><asp:TextBox id="StudentName" runat="server" ReadOnly="True" /></td></tr>
<tr><td>学位分委员会</td><td><asp:DropDownList id="DropDegreeCommittee" runat="server"></asp:DropDownList></td><td>应到人数</td><td><asp:Label id="lblydrs" runat="server" /></td></tr>
<tr><td>学位类型</td><td><asp:TextBox id="DegreeTypeText" runat="server" ReadOnly="True" /><asp:TextBox id="DegreeTypeValue" runat="server" ReadOnly="True" /></td><td>专业</td><td><asp:TextBox id="MajorText" runat="server" ReadOnly="True" /><asp:TextBox id="MajorValue" runat="server" ReadOnly="True" /></td></tr>
<tr><td>导师</td><td><asp:TextBox id="txtdstext" runat="server" ReadOnly="True" /><asp:TextBox id="TutorValue" runat="server" ReadOnly="True" /></td><td>论文题目</td><td><asp:TextBox id="ThesisTitle" runat="server" ReadOnly="True" /></td></tr>
<tr><td>违纪处分情况</td><td><asp:TextBox id="DisciplineStatus" runat="server" ReadOnly="True" /></td><td>外语统考成绩</td><td><asp:TextBox id="EnglishExamScore" runat="server" ReadOnly="True" /></td></tr>
<tr><td>计算机等级证书</td><td><asp:TextBox id="CreditsPending" runat="server" ReadOnly="True" /></td><td>应修学分</td><td><asp:TextBox id="CreditsEarned" runat="server" ReadOnly="True" /></td></tr>
<tr><td>已修学分</td><td><asp:TextBox id="CreditsEarnedAlt" runat="server" ReadOnly="True" /></td><td>课程最高分</td><td><asp:TextBox id="MaxScore" runat="server" ReadOnly="True" /></td></tr>
<tr><td>课程最低分</td><td><asp:TextBox id="MinScore" runat="server" ReadOnly="True" /></td><td>课程平均分</td><td><asp:TextBox id="AverageScore" runat="server" ReadOnly="True" /></td></tr>
<tr><td>答辩委员会教授数</td><td><asp:TextBox id="JudgeCount" runat="server" ReadOnly="True" /></td><td>博导数</td><td><asp:TextBox id="DefenseCount" runat="server" ReadOnly="True" /></td></tr>
<tr><td>副教授数</td><td><asp:TextBox id="FjCount" runat="server" ReadOnly="True" /></td><td>硕导数</td><td><asp:TextBox id="ExpertCount" runat="server" ReadOnly="True" /></td></tr>
<tr><td>其他</td><td><asp:TextBox id="OtherCount" runat="server" ReadOnly="True" /></td><td>参加投票人数</td><td><asp:TextBox id="CjtpCount" runat="server" ReadOnly="True" /></td></tr>
<tr><td>答辩同意票</td><td><asp:TextBox id="txttyrs1" runat="server" ReadOnly="True" /></td><td>答辩反对票</td><td><asp:TextBox id="FdsCount" runat="server" ReadOnly="True" /></td></tr>
<tr><td>答辩弃权票</td><td><asp:TextBox id="QqsCount" runat="server" ReadOnly="True" /></td><td>论文答辩成绩</td><td><asp:DropDownList id="DropDefenseGrade" runat="server"><asp:ListItem Value="优秀">优秀</asp:ListItem><asp:ListItem Value="良好">良好</asp:ListItem><asp:ListItem Value="中等">中等</asp:ListItem><asp:ListItem Value="及格">及格</asp:ListItem><asp:ListItem Value="不及格">不及格</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>答辩委员会意见</td><td><asp:DropDownList id="DropUsageFee" runat="server"><asp:ListItem Value="建议">建议</asp:ListItem><asp:ListItem Value="不建议">不建议</asp:ListItem></asp:DropDownList></td><td>分委员会意见</td><td><asp:DropDownList id="DropUsageFee2" runat="server"><asp:ListItem Value="1">建议授予学位</asp:ListItem><asp:ListItem Value="0">不建议授予学位</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>出席人数</td><td><asp:TextBox id="RetakeCount" runat="server" ReadOnly="True" /></td><td>同意人数</td><td><asp:TextBox id="txttyrs" runat="server" ReadOnly="True" /></td></tr>
<tr><td>不同意人数</td><td><asp:TextBox id="MakeupExamCount" runat="server" ReadOnly="True" /></td><td>弃权人数</td><td><asp:TextBox id="QqCount" runat="server" ReadOnly="True" /></td></tr>
<tr><td>授予年度</td><td><asp:TextBox id="txtsynd" runat="server" ReadOnly="True" /></td><td>批次</td><td><asp:DropDownList id="dropc" runat="server"><asp:ListItem Value="第一批">第一批</asp:ListItem><asp:ListItem Value="第二批">第二批</asp:ListItem><asp:ListItem Value="第三批">第三批</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>备注</td><td><asp:TextBox id="Remarks" runat="server" ReadOnly="True" /></td><td></td><td></td></tr>
</table>
<span style="display:none"><asp:TextBox id="PublishUnit" runat="server" Visible="False" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="PublishUnit" Visible="False" /><asp:TextBox id="Attachment" runat="server" Visible="False" /><asp:HyperLink id="AttachmentLink" runat="server" Visible="False" /><asp:TextBox id="PublishDate" runat="server" Visible="False" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="PublishDate" Visible="False" /><input id="filefj" type="file" runat="server" visible="false" /></span>
<asp:LinkButton id="search" runat="server" CausesValidation="False">论文成果</asp:LinkButton> <asp:LinkButton id="lnkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
