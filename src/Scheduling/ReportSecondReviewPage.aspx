<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ReportSecondReviewPage" %>
<html>
<head><title>文献阅读报告导师审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:Label id="StudentNumberLabel" runat="server" /></td><td>姓名</td><td><asp:Label id="StudentNameLabel" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:Label id="DepartmentLabel" runat="server" /></td><td>专业</td><td><asp:Label id="MajorLabel" runat="server" /></td></tr>
<tr><td>导师</td><td><asp:Label id="SupervisorLabel" runat="server" /></td><td>研究方向</td><td><asp:Label id="ResearchDirectionLabel" runat="server" /></td></tr>
<tr><td>研究课题</td><td colspan="3"><asp:Label id="TopicLabel" runat="server" /> <asp:DropDownList id="CategoryDropDown" runat="server" Visible="False" /></td></tr>
<tr><td>文献阅读情况</td><td colspan="3"><asp:TextBox id="StatusText" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr id="ConfigRow1" runat="server"><td>外文文献阅读目录</td><td colspan="3"><asp:TextBox id="WebCodeText" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr id="ConfigRow2" runat="server"><td>阅读效果</td><td colspan="3"><asp:TextBox id="EffectOpinionText" runat="server" TextMode="MultiLine" ReadOnly="True" /></td></tr>
<tr id="ConfigRow3" runat="server" visible="false"><td colspan="4">(本校不填外文文献阅读目录与阅读效果)</td></tr>
<tr><td>导师意见</td><td colspan="3"><asp:TextBox id="SupervisorOpinionText" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>院系意见</td><td colspan="3"><asp:TextBox id="ReviewOpinionText" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>结论</td><td colspan="3">
<asp:RadioButton id="ConclusionOption1" runat="server" GroupName="jl" Text="优秀" />
<asp:RadioButton id="ConclusionOption2" runat="server" GroupName="jl" Text="良好" />
<asp:RadioButton id="ConclusionOption3" runat="server" GroupName="jl" Text="中等" />
<asp:RadioButton id="ConclusionOption4" runat="server" GroupName="jl" Text="及格" />
<asp:RadioButton id="ConclusionOption5" runat="server" GroupName="jl" Text="不及格" />
<asp:RadioButton id="ConclusionOption6" runat="server" GroupName="jl" Text="退回修改" />
<asp:RadioButton id="ConclusionOption7" runat="server" GroupName="jl" Text="通过" />
</td></tr>
</table>
<input id="cmdQuery" type="image" alt="查询" runat="server" visible="false" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="ProposalSupervisorList.aspx">返回</asp:HyperLink>
</form>
</body>
</html>
