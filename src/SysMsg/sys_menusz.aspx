<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.sys_menusz" %>
<html><head><title>菜单重组</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<table><tr>
<td><asp:DropDownList id="drpleftmenu" runat="server" AutoPostBack="True" /><br><asp:ListBox id="ListBoxLeft" runat="server" SelectionMode="Multiple" Rows="15" /></td>
<td><asp:Button id="BtnLeft" runat="server" Text=" &gt; " /><br><asp:Button id="BtnRight" runat="server" Text=" &lt; " /></td>
<td><asp:DropDownList id="drprightmenu" runat="server" AutoPostBack="True" /><br><asp:ListBox id="ListboxRight" runat="server" SelectionMode="Multiple" Rows="15" /></td>
</tr></table>
</form>
</body></html>
