<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.ssdssqbshedit" %>
<html><head><title>硕士生指导教师申请 审批</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox id="txtid" runat="server" Visible="False" />
<table>
<tr><td>姓名</td><td><asp:TextBox id="txtdsxm" runat="server" ReadOnly="True" /></td></tr>
<tr><td>批准</td><td><asp:CheckBox id="isPz" runat="server" Text="批准通过" /></td></tr>
<tr><td>导师编号</td><td><asp:TextBox id="txtdsbh" runat="server" /></td></tr>
<tr><td>批准日期</td><td><asp:TextBox id="txtpzrq" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtpzrq" ValidationExpression="\d{4}-\d{1,2}-\d{1,2}" ErrorMessage="批准日期格式为 yyyy-mm-dd">*</asp:RegularExpressionValidator></td></tr>
<tr><td>表决人数</td><td><asp:TextBox id="txtbjrs" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtbjrs" ValidationExpression="\d+" ErrorMessage="表决人数须为数字">*</asp:RegularExpressionValidator></td></tr>
<tr><td>同意人数</td><td><asp:TextBox id="txttyrs" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="ssdssqbsh.aspx">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
</form>
</body></html>
