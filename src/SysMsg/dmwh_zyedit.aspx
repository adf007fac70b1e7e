<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_zyedit" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<html><head><title>专业</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="dmwh_zy.aspx">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>专业代码</td><td><asp:TextBox id="txtzydm" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtzydm" ErrorMessage="专业代码必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>专业名称</td><td><asp:TextBox id="txtmc" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtmc" ErrorMessage="专业名称必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>教委专业代码</td><td><asp:TextBox id="txtjwzydm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtjwzydm" ErrorMessage="教委专业代码必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>简称</td><td><asp:TextBox id="txtjc" runat="server" /></td></tr>
<tr><td>英文名称</td><td><asp:TextBox id="txtywmc" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator7" runat="server" ControlToValidate="txtywmc" ErrorMessage="英文名称必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>学制</td><td><asp:TextBox id="txtxz" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtxz" ErrorMessage="学制必须输入">*</asp:RequiredFieldValidator></td></tr>
<tr><td>博士专业</td><td><asp:CheckBox id="chksfybsd" runat="server" Text="是" /> 博士学制 <asp:TextBox id="txtbsxz" runat="server" /></td></tr>
<tr><td>学生类别</td><td><asp:CheckBoxList id="chkxslb" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>所属院系</td><td><asp:CheckBoxList id="chkyx" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>专业介绍</td><td><uc1:HTMLEditor id="txtnr1" runat="server" /></td></tr>
</table>
</form>
</body></html>
