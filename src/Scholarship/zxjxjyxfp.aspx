<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.AllocationStandardPage" %>
<html><head><title>专项奖学金分配标准</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="fpszdm" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="代码">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fpszdm") %></ItemTemplate>
<EditItemTemplate><asp:Label id="Label2" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fpszdm") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="项目名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fpszmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtfpszmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fpszmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtfpszmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="设立者">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "slz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtslz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "slz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtslz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="要求人数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "yqrs") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtyqrs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yqrs") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtyqrs" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="分配总额度">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fpzed") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtfpzed1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fpzed") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtfpzed" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="硕士额度">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ssbzed") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtssbzed1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ssbzed") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtssbzed" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="博士额度">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bsbzed") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbsbzed1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bsbzed") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbsbzed" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="硕博额度">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sbbzed") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsb1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sbbzed") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsb" runat="server" /></FooterTemplate>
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
