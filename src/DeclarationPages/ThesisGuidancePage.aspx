<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.ThesisGuidancePage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<html><head><title>指导优秀硕士论文情况</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<b>指导优秀硕士论文情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="研究生姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "yjsxm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtyjsxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yjsxm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtyjsxm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="论文题目"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "lwtm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtlwtm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lwtm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtlwtm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="登载刊物及时间"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dwkwsj") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtdwkwsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dwkwsj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtdwkwsj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="社会评价"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "shpj") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtshpj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "shpj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtshpj" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
