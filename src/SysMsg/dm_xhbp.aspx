<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dm_xhbp" %>
<html><head><title>学号编排代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="学生类别">
<ItemTemplate><asp:Label id="lblxslb1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "xslbm") %>' /><%# DataBinder.Eval(Container.DataItem, "xslb") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxslb1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "xslbm") %>' /><asp:DropDownList id="drpxslb1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpxslb" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学号编码">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xhbm") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtxhbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xhbm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtxhbm" runat="server" /></FooterTemplate>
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
