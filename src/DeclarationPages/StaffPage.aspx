<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.StaffPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<html><head><title>协作人员</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<b>协作人员</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="姓名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtxm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtxm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="职称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtzc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtzc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="承担工作内容"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cdgznr") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtcdgznr1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "cdgznr") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtcdgznr" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
