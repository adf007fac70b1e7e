<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DegreeEnglish.TeachingBuildingMaintenance" %>
<html><head><title>教学楼维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="校区">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xqmc") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drpxqbm1" runat="server" /><asp:Label id="lblxqbm11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "xqdm") %>' /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpxqbm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="教学楼编码">
<ItemTemplate><asp:Label id="lbljxlbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dm") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lbljxlbm1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "dm") %>' /><asp:TextBox id="txtjxlbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtjxlbm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="教学楼名称">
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
