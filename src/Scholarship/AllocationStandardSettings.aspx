<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.AllocationStandardSettings" %>
<html><head><title>普通奖学金分配设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="fpszdm" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="代码">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fpszdm") %></ItemTemplate>
<EditItemTemplate><asp:Label id="Label2" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fpszdm") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="分配设置名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fpszmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtfpszmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fpszmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtfpszmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="分配额度">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "fped") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtfped1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "fped") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtfped" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="工作年限起">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gznxq") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtgznxq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "gznxq") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtgznxq" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="工作年限止">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gznxz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtgznxz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "gznxz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtgznxz" runat="server" /></FooterTemplate>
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
