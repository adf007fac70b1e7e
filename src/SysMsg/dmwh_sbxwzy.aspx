<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_sbxwzy" %>
<html><head><title>专业学位专业维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
类别:<asp:DropDownList id="drplylb" runat="server" /> <input id="cmdQuery" type="image" runat="server" alt="查询" />
<asp:LinkButton id="cmdAdd" runat="server">增加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" DataKeyField="xwzydm" PageSize="20">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="xwzydm" HeaderText="专业代码" SortExpression="xwzydm" />
<asp:BoundColumn DataField="xwzymc" HeaderText="专业名称" SortExpression="xwzymc" />
<asp:BoundColumn DataField="jc" HeaderText="简称" />
<asp:BoundColumn DataField="ywmc" HeaderText="英文名称" />
<asp:BoundColumn DataField="jwzydm" HeaderText="教委专业代码" />
<asp:BoundColumn DataField="lbmc" HeaderText="类别" SortExpression="lbmc" />
<asp:BoundColumn DataField="xz" HeaderText="学制" />
<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="xwzydm" DataNavigateUrlFormatString="dmwh_sbxwzyedit.aspx?id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
