<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.GroupManagement.GroupEdit" %>
<html><head><title>党支部</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>支部代码</td><td><asp:TextBox id="txtdzbdm" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtdzbdm" ErrorMessage="支部代码不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>支部名称</td><td><asp:TextBox id="txtdzbmc" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtdzbmc" ErrorMessage="支部名称不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>支部书记</td><td><asp:DropDownList id="drpzbsj" runat="server" /></td></tr>
<tr><td>所属行业</td><td><asp:TextBox id="txtsshy" runat="server" /></td></tr>
<tr><td>单位属性</td><td><asp:TextBox id="txtdwsx" runat="server" /></td></tr>
<tr><td>专业分类</td><td><asp:TextBox id="txtzyfl" runat="server" /></td></tr>
<tr><td>学生类别</td><td><asp:CheckBoxList id="chkxslb" runat="server" RepeatDirection="Horizontal" /></td></tr>
<tr><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="dzblist.aspx">返回</asp:HyperLink>
</form>
</body></html>
