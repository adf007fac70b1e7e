<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.usergroupManageUser" %>
<html><head><title>组用户</title></head>
<body>
<form id="Form1" method="post" runat="server">
用户组: <asp:Label id="lbgroupcode" runat="server" /> <asp:Label id="lbgroupdesc" runat="server" /><asp:TextBox id="groupID" runat="server" style="display:none" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="usergrouplist.aspx">返回</asp:HyperLink>
<table><tr>
<td>其他用户<br /><select id="msel_SelectFrom0" runat="server" multiple="true" size="15" DataTextField="username" DataValueField="userid"></select></td>
<td><button id="msel_Add0" runat="server">&gt;</button><br /><button id="msel_AddAll0" runat="server">&gt;&gt;</button><br /><button id="msel_Remove0" runat="server">&lt;</button><br /><button id="msel_RemoveAll0" runat="server">&lt;&lt;</button></td>
<td>组内用户<br /><select id="msel_SelectTo0" runat="server" multiple="true" size="15" DataTextField="username" DataValueField="userid"></select></td>
</tr></table>
</form>
</body></html>
