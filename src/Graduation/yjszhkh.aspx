<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.StudentAssessmentEdit" %>
<html><head><title>研究生综合考核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不能为空" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="drpzhkh" ErrorMessage="综合考核不能为空" Display="None" />
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" /><asp:ValidationSummary id="ValidationSummary1" runat="server" ShowSummary="False" />
<asp:TextBox id="txtycj" runat="server" Visible="False" /><asp:TextBox id="txtxgr" runat="server" Visible="False" /><asp:TextBox id="txtxgrq" runat="server" Visible="False" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" ReadOnly="True" /></td><td>姓名</td><td><asp:TextBox id="txtxm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>思想政治考核</td><td><asp:DropDownList id="drpsxzzkh" runat="server"><asp:ListItem Value=""></asp:ListItem><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></td><td>学习成绩考核</td><td><asp:DropDownList id="drpxxcjkh" runat="server"><asp:ListItem Value=""></asp:ListItem><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>科研能力考核</td><td><asp:DropDownList id="drpkynlkh" runat="server"><asp:ListItem Value=""></asp:ListItem><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></td><td>综合考核</td><td><asp:DropDownList id="drpzhkh" runat="server"><asp:ListItem Value=""></asp:ListItem><asp:ListItem>优秀</asp:ListItem><asp:ListItem>良好</asp:ListItem><asp:ListItem>合格</asp:ListItem><asp:ListItem>不合格</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>考核结论</td><td colspan="3"><asp:TextBox id="txtkhjl" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>院系意见</td><td colspan="3"><asp:TextBox id="txtyxyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>研究生处意见</td><td colspan="3"><asp:TextBox id="txtyjscyj" runat="server" TextMode="MultiLine" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="LinkExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
