<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh" %>
<html><head><title>代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="编码">
<ItemTemplate><asp:Label id="lblbm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bm") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bm") %>' /><asp:TextBox id="txtbm11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "bm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
