<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.WebForm1" %>
<html><head><title>用户管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="dlistyx" runat="server" /> 用户组:<asp:DropDownList id="GroupFilter" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">增加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" DataKeyField="userid" PageSize="20">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="用户号" />
<asp:BoundColumn DataField="username" HeaderText="姓名" />
<asp:BoundColumn DataField="ssyx" HeaderText="院系" />
<asp:BoundColumn DataField="yhz" HeaderText="用户组" />
<asp:BoundColumn DataField="status" HeaderText="状态" />
<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="userid" DataNavigateUrlFormatString="sys_useEdit.aspx?id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
