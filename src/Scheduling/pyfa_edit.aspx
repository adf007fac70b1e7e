<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyfa_edit" %>
<html>
<head><title>培养方案</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学生类别</td><td><asp:TextBox id="txtxsfl" runat="server" ReadOnly="True" /></td><td>专业</td><td><asp:TextBox id="txtmc" runat="server" ReadOnly="True" /></td></tr>
<tr><td>培养目标</td><td colspan="3"><asp:TextBox id="txtpymb" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></td></tr>
<tr><td>研究方向</td><td colspan="3"><asp:TextBox id="txtyjfx" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></td></tr>
<tr><td>学习年限</td><td colspan="3"><asp:TextBox id="txtfabz" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></td></tr>
<tr><td>培养方式</td><td colspan="3"><asp:TextBox id="txtzynr" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></td></tr>
<tr><td>培养环节</td><td colspan="3"><asp:TextBox id="txtzsy" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></td></tr>
<tr><td>补充说明</td><td colspan="3"><asp:TextBox id="txtbdsm" runat="server" TextMode="MultiLine" Rows="4" Columns="80" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body>
</html>
