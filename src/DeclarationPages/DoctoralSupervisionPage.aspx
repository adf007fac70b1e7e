<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.DoctoralSupervisionPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<html><head><title>协助指导博士生情况</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<b>协助指导博士生情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="起迄时间"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtsj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="导师姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dsxm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtdsxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dsxm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtdsxm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="博士生姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bssxxm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbssxxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bssxxm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbssxxm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="本人承担工作"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "brcdgz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbrcdgz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "brcdgz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbrcdgz" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
