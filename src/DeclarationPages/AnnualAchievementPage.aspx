<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.AnnualAchievementPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<html><head><title>近三年招收硕士生情况</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<b>近三年招收硕士生情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="年度"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "nd") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtnd1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "nd") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtnd" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="招收硕士生姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zsssxm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtzsssxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zsssxm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtzsssxm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="授学位者姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sxwxm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtsxwxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sxwxm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtsxwxm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update" CausesValidation="False">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update" CausesValidation="False">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" Visible="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
