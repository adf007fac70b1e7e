<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.WorkHistoryPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>主要学历与工作经历</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<uc1:BasicInfoTab id="InfoTabs" runat="server" Visible="False" />
<b>主要学历与工作经历</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="自何年月"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "qsny") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtqsny1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "qsny") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtqsny" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="至何年月"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jzny") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtjzny1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jzny") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtjzny" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="工作部门"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gzbm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtgzbm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "gzbm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtgzbm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="任职"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "rz") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtrz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "rz") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtrz" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
