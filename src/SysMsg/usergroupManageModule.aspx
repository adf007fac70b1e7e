<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.usergroupManageModule" %>
<%@ Import Namespace="System.Data" %>
<html><head><title>组权限</title></head>
<body>
<form id="Form1" method="post" runat="server">
用户组: <asp:Label id="lbgroupcode" runat="server" /> <asp:Label id="lbgroupdesc" runat="server" /><asp:TextBox id="groupID" runat="server" style="display:none" />
<asp:LinkButton id="cmdAdd" runat="server" OnClientClick="return saveModules();">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="usergrouplist.aspx">返回</asp:HyperLink>
</form>
<%-- 勾选的模块以逗号相连放进 moduleValueID, 连同 dowhat=1 以普通表单(非回发)提交给本页 --%>
<form name="saveForm" id="saveForm" method="post" action="usergroupManageModule.aspx?id=<%= Server.UrlEncode(GroupCode) %>">
<input type="hidden" name="dowhat" value="1" /><input type="hidden" name="moduleValueID" value="" />
<% foreach (DataRow r in GroupModuleTable.Rows) { %>
<div style="margin-left:<%= r["levelid"].ToString() == "1" ? 0 : 2 %>em"><input type="checkbox" name="module" value="<%= r["modulecode"] %>"<%= r["isgranted"].ToString() == "1" ? " checked" : "" %> /><%= r["modulecode"] %> <%= r["moduledesc"] %></div>
<% } %>
</form>
<script type="text/javascript">
function saveModules() {
	var f = document.getElementById("saveForm"), c = document.getElementsByName("module"), a = [];
	for (var i = 0; i < c.length; i++) if (c[i].checked) a.push(c[i].value);
	f.moduleValueID.value = a.join(",");
	f.submit();
	return false;
}
</script>
</body></html>
