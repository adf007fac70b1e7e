<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_bj" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>班级代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchNj id="SearchNj1" runat="server" /> <input id="Image2" type="image" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="班级编号">
<ItemTemplate><asp:Label id="lblbjbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjbh") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbjbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bjbh") %>' /><asp:TextBox id="txtbjbh11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "bjbh") %>' /></EditItemTemplate>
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
