<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.PaperListPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<html><head><title>代表性论文与成果</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="bsdssqbTab1" runat="server" />
<b>代表性论文与成果</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成果类别(0 论文, 1 专著, 2 获奖项目)"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cgmc1") %></ItemTemplate><EditItemTemplate><asp:TextBox id="drcgmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "cgmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="drcgmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成果及发表情况"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cgbz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtcgbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "cgbz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtcgbz" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "pm") %></ItemTemplate><EditItemTemplate><asp:DropDownList id="txtpm1" runat="server" /></EditItemTemplate><FooterTemplate><asp:DropDownList id="txtpm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update" CausesValidation="False">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update" CausesValidation="False">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
