<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.CoursePage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>主讲课程</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<uc1:BasicInfoTab id="InfoTabs" runat="server" Visible="False" />
<b>主讲课程</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="时间"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtsj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课程名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kcmc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtkcmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtkcmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课时"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ks") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtks1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ks") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtks" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="授课对象(1 博士, 2 硕士)"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "skdx") %></ItemTemplate><EditItemTemplate><asp:DropDownList id="droskdx1" runat="server"><asp:ListItem Value="1">博士</asp:ListItem><asp:ListItem Value="2">硕士</asp:ListItem></asp:DropDownList><asp:Label id="lblskdx" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "skdx") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="droskdx" runat="server"><asp:ListItem Value="1">博士</asp:ListItem><asp:ListItem Value="2">硕士</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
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
