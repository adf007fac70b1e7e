<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.ktbgsh_edit1" %>
<html><head><title>开题报告审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server">开题报告审核</asp:Label>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>学号</td><td><asp:TextBox id="StudentIdBox" runat="server" ReadOnly="True" /></td><td>申请开题日期</td><td><asp:TextBox id="txtsqktrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator6" runat="server" ControlToValidate="txtsqktrq" ErrorMessage="请输入申请开题日期" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>论文题目</td><td colspan="3"><asp:TextBox id="ThesisTitleBox" runat="server" Width="400" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="ThesisTitleBox" ErrorMessage="请输入论文题目" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>论文类型</td><td><asp:DropDownList id="ThesisTypeList" runat="server" /></td><td>题目来源</td><td><asp:DropDownList id="drplwly" runat="server"></asp:DropDownList></td></tr>
<tr><td>有无合同</td><td><asp:DropDownList id="ContractStatusList" runat="server"><asp:ListItem Value="1">有</asp:ListItem><asp:ListItem Value="0">无</asp:ListItem></asp:DropDownList></td><td>经费(元)</td><td><asp:TextBox id="txtjf" runat="server" /></td></tr>
<tr><td>论文开始年月</td><td><asp:TextBox id="txtksrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtksrq" ErrorMessage="请输入论文开始年月" Display="Dynamic">*</asp:RequiredFieldValidator></td><td>论文截止年月</td><td><asp:TextBox id="txtjzrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtjzrq" ErrorMessage="请输入论文截止年月" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>出席人数</td><td><asp:TextBox id="txtcxrs" runat="server" /><asp:RegularExpressionValidator id="Regularexpressionvalidator1" runat="server" ControlToValidate="txtcxrs" ValidationExpression="\d*" ErrorMessage="出席人数请输入数字" Display="Dynamic">*</asp:RegularExpressionValidator></td>
<td>同意人数</td><td><asp:TextBox id="txttyrs" runat="server" /><asp:RegularExpressionValidator id="Regularexpressionvalidator2" runat="server" ControlToValidate="txttyrs" ValidationExpression="\d*" ErrorMessage="同意人数请输入数字" Display="Dynamic">*</asp:RegularExpressionValidator></td></tr>
<tr><td>不同意人数</td><td><asp:TextBox id="txtbtyrs" runat="server" /><asp:RegularExpressionValidator id="Regularexpressionvalidator3" runat="server" ControlToValidate="txtbtyrs" ValidationExpression="\d*" ErrorMessage="不同意人数请输入数字" Display="Dynamic">*</asp:RegularExpressionValidator></td>
<td>组长</td><td><asp:TextBox id="txtzz" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtzz" ErrorMessage="请输入组长" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>小组组成人员</td><td colspan="3"><asp:TextBox id="txtzcry" runat="server" Width="400" /><asp:RequiredFieldValidator id="Requiredfieldvalidator5" runat="server" ControlToValidate="txtzcry" ErrorMessage="请输入小组组成人员" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>开题地点</td><td><asp:TextBox id="txtktdd" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator7" runat="server" ControlToValidate="txtktdd" ErrorMessage="请输入开题地点" Display="Dynamic">*</asp:RequiredFieldValidator></td>
<td><asp:Label id="lblcxbg" runat="server">是否重新开题</asp:Label></td><td><asp:DropDownList id="RevisionList" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">提交</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="ProposalReviewQueryPage.aspx">返回</asp:HyperLink>
</form>
</body></html>
