<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.PageTemplate.NsoftPage.leftmenu" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>leftmenu</title></head>
<body style="margin:6px;background:#f0f5fb;font-size:13px">
	<div>当前学期: <%= Server.HtmlEncode(dqxq) %></div>
	<h4><asp:Label id="Label1" runat="server" /></h4>
<% if (ModuleList != null) foreach (System.Data.DataRow r in ModuleList.Tables[0].Rows) { %>
	<div><%= ++Counter %>. <a href="<%= r["target"] %>" target="main"><%= Server.HtmlEncode(r["moduledesc"].ToString()) %></a></div>
<% } %>
<% if (RecentLogs != null) { %>
	<h4>最近使用</h4>
<% foreach (System.Data.DataRow r in RecentLogs.Tables[0].Rows) { %>
	<div><a href="<%= r["target"] %>" target="main"><%= Server.HtmlEncode(r["logtarget"].ToString()) %></a></div>
<% } } %>
	<asp:DataList id="DataList1" runat="server" />
</body>
</html>
