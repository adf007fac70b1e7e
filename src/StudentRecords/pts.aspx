<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.ptsedit" %>
<html><head><title>进修生登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server" Visible="False" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不能为空">*</asp:RequiredFieldValidator></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>性别</td><td><asp:DropDownList id="droxb" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></td>
<td>身份证号</td><td><asp:TextBox id="txtsfzh" runat="server" /></td></tr>
<tr><td>学生类别</td><td><asp:DropDownList id="drpxslb" runat="server" /></td>
<td>年级</td><td><asp:TextBox id="txtnj" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtnj" ErrorMessage="年级不能为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>登记日期</td><td><asp:TextBox id="txtdjrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtdjrq" ErrorMessage="登记日期不能为空">*</asp:RequiredFieldValidator></td>
<td>工作单位</td><td><asp:TextBox id="txtgzdw" runat="server" /></td></tr>
<tr><td>联系电话</td><td><asp:TextBox id="txtlxdh" runat="server" /></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="ptslist.aspx">返回</asp:HyperLink>
</form>
</body></html>
