<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.ScholarshipCategoryPage" %>
<html><head><title>奖学金类别代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="lbdm" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="类别代码">
<ItemTemplate><asp:Label id="lbllbdm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lbdm") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtlbdm1" runat="server" ReadOnly="True" Text='<%# DataBinder.Eval(Container.DataItem, "lbdm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtlbdm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类别名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "lbmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtlbmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lbmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtlbmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbz" runat="server" /></FooterTemplate>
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
