<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.PageTemplate.NsoftPage.topmenu" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>topmenu</title></head>
<body style="margin:4px;background:#dde8f5">
	<asp:DataList id="DataList1" runat="server" RepeatDirection="Horizontal" CellPadding="4">
		<ItemTemplate><%# Eval("modulecode").ToString().StartsWith("99") ? Eval("moduledesc") : "<a href=\"leftmenu.aspx?ma=" + Eval("modulecode") + "\" target=\"leftmenu\"><font size=2>" + Server.HtmlEncode(Eval("moduledesc").ToString()) + "</font></a>" %></ItemTemplate>
	</asp:DataList>
</body>
</html>
