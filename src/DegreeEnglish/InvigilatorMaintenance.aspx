<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DegreeEnglish.InvigilatorMaintenance" %>
<html><head><title>监考人员维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="校内单位">
<ItemTemplate><asp:Label id="lblid" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "dwmc") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:DropDownList id="drpxndw1" runat="server" /><asp:Label id="lblxndm11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "xndm") %>' /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpxndw" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="姓名">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xm") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtxm" runat="server" /></FooterTemplate>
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
