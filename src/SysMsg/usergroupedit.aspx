<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.usergroupedit" %>
<html><head><title>增加用户组</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="usergrouplist.aspx">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>组代码</td><td><asp:TextBox id="txtgroupcode" runat="server" /><%-- RequiredFieldValidator1 和 Requiredfieldvalidator1 只差大小写, Mono 按名找字段时不分大小写而出错, 故此校验控件另起名 --%><asp:RequiredFieldValidator id="rfvgroupcode" runat="server" ControlToValidate="txtgroupcode" ErrorMessage="组代码必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>组名称</td><td><asp:TextBox id="txtgroupdesc" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtgroupdesc" ErrorMessage="组名称必须输入">*</asp:RequiredFieldValidator></td></tr>
</table>
</form>
</body></html>
