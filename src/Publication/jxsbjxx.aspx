<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.ClassInfoPage" %>
<html><head><title>进修生班级信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="CollegeDropDown" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="班级编号">
<ItemTemplate><asp:Label id="lblbjbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjbh") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbjbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjbh") %>' /><asp:Label id="lblbjbh1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "bjbh") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbjbh" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="班级名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bjmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbjmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbjmc" runat="server" /></FooterTemplate>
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
