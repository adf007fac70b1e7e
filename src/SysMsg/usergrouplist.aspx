<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.usergrouplist" %>
<html><head><title>用户组管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DropDownList id="dropInfoClass" runat="server" Visible="False" /><asp:DropDownList id="dropproductlist" runat="server" Visible="False" /><asp:DropDownList id="dropspeclist" runat="server" Visible="False" /><input id="cmdQuery" type="image" runat="server" visible="false" />
<asp:LinkButton id="cmdAdd" runat="server">增加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" DataKeyField="groupcode" PageSize="20">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="groupcode" HeaderText="组代码" SortExpression="groupcode" ReadOnly="True" />
<asp:TemplateColumn HeaderText="组名称" SortExpression="groupdesc">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "groupdesc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtgroupdesc" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "groupdesc") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn Text="组用户" DataNavigateUrlField="groupcode" DataNavigateUrlFormatString="usergroupManageUser.aspx?id={0}" />
<asp:HyperLinkColumn Text="组权限" DataNavigateUrlField="groupcode" DataNavigateUrlFormatString="usergroupManageModule.aspx?id={0}" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
