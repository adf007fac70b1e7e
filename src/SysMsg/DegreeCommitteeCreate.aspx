<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.DegreeCommitteeCreate" %>
<html><head><title>创建学位评定委员会</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>届数</td><td><asp:TextBox id="txtjs" runat="server" MaxLength="2" /></td></tr>
<tr><td>名称</td><td><asp:TextBox id="txtname" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">创建</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server">关闭</asp:LinkButton>
</form>
</body></html>
