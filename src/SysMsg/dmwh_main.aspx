<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_main" %>
<html><head><title>代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblRightID" runat="server">标准代码维护</asp:Label> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">退出</asp:HyperLink>
<table width="100%"><tr>
<td width="25%" valign="top"><iframe id="leftFrame" name="leftFrame" runat="server" src="dmwh_tree.aspx" width="100%" height="500"></iframe></td>
<td valign="top"><iframe name="PageFrame" src="dmwh_title.aspx" width="100%" height="500"></iframe></td>
</tr></table>
</form>
</body></html>
