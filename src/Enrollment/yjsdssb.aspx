<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.yjsdssb" %>
<html><head><title>导师申报</title></head>
<body>
<form id="Form1" method="post" runat="server">
<b>导师申报</b>
<table>
<tr><td>导师编号</td><td><asp:TextBox id="TutorNumber" runat="server" /><asp:RequiredFieldValidator id="txtDSBHErr" runat="server" ControlToValidate="TutorNumber" ErrorMessage="请输入导师编号">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="TutorName" runat="server" /><asp:RequiredFieldValidator id="txtDSXMErr" runat="server" ControlToValidate="TutorName" ErrorMessage="请输入姓名">*</asp:RequiredFieldValidator></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="GenderCode" runat="server" /></td>
<td>导师类别</td><td><asp:DropDownList id="TutorCategoryCode" runat="server"><asp:ListItem Value="">--请选择--</asp:ListItem><asp:ListItem Value="0">硕导</asp:ListItem><asp:ListItem Value="1">博导</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>院系</td><td><asp:DropDownList id="txtYXSH" runat="server" /></td><td>所学专业</td><td><asp:DropDownList id="MajorName" runat="server" /></td></tr>
</table>
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存并返回" OnClientClick="if (!Page_ClientValidate('')) return false;" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="valSum" runat="server" />
</form>
</body></html>
