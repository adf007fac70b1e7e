<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ClassEnrollmentSettings" %>
<html>
<head><title>选课限制设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label5" runat="server">已限定院系:</asp:Label> <asp:Label id="lblxzyxmc" runat="server" />
<table>
<tr><td><asp:Label id="Label6" runat="server">院系</asp:Label><br /><asp:ListBox id="lstEmp" runat="server" Rows="12" DataTextField="xsmc" DataValueField="xsbh" /></td>
<td><asp:Button id="cmdAdd" runat="server" Text="&gt;&gt;" /><br /><asp:Button id="cmdDel" runat="server" Text="&lt;&lt;" /></td>
<td>选定院系<br /><asp:ListBox id="lstSelEmp" runat="server" Rows="12" DataTextField="xsmc" DataValueField="xsbh" /></td></tr>
</table>
<asp:TextBox id="txtempid" runat="server" Visible="False" /><asp:TextBox id="txtname" runat="server" Visible="False" /><asp:TextBox id="txttype" runat="server" Visible="False" />
<asp:ImageButton id="btnSave" runat="server" Visible="False" />
<asp:LinkButton id="Linkbutton1" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="cmdCancel" runat="server">关闭</asp:LinkButton>
</form>
</body>
</html>
