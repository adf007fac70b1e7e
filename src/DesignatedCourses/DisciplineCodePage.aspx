<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.DisciplineCodePage" %>
<html><head><title>学科类别代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="代码">
<ItemTemplate><asp:Label id="lbldm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dm") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dm") %>' /><asp:TextBox id="txtdm11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "dm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dmmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dmmc") %>' /></EditItemTemplate>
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
