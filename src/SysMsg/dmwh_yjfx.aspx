<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_yjfx" %>
<html><head><title>研究方向维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="drpzy" runat="server" AutoPostBack="True" /> <input id="Image2" type="image" runat="server" alt="查询" />
<asp:DropDownList id="droMl" runat="server" Visible="False" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="研究方向码">
<ItemTemplate><asp:Label id="lblyjfxm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yjfxm") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtyjfxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yjfxm") %>' /><asp:TextBox id="txtyjfxm11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "yjfxm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtyjfxm" runat="server" /><asp:TextBox id="txtyjfxm1" runat="server" style="display:none" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="研究方向">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "yjfx") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtyjfx1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yjfx") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtyjfx" runat="server" /></FooterTemplate>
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
