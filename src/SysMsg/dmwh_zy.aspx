<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_zy" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>专业代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblRightID" runat="server">专业代码维护</asp:Label>
<uc1:SearchYx id="SearchYx1" runat="server" /> 教委专业代码:<asp:TextBox id="txtjwzydm" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">增加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" DataKeyField="zydm" PageSize="20">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" SortExpression="zydm" />
<asp:BoundColumn DataField="mc" HeaderText="专业名称" SortExpression="mc" />
<asp:BoundColumn DataField="jwzydm" HeaderText="教委专业代码" SortExpression="jwzydm" />
<asp:BoundColumn DataField="ywmc" HeaderText="英文名称" />
<asp:BoundColumn DataField="xz" HeaderText="学制" />
<asp:BoundColumn DataField="xzb" HeaderText="博士学制" />
<asp:BoundColumn DataField="sfbszy" HeaderText="博士专业" />
<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="zydm" DataNavigateUrlFormatString="dmwh_zyedit.aspx?id={0}&amp;Action=edit" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
