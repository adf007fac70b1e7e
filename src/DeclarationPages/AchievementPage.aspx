<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.AchievementPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>成果获奖情况</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<uc1:BasicInfoTab id="BasicInfoTab" runat="server" Visible="False" />
<b>成果获奖情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成果名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cgmc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtcgmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "cgmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtcgmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="级别"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bjbm1") %><asp:Label id="lblbjbm" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "bjbm") %>' /></ItemTemplate><EditItemTemplate><asp:DropDownList id="drbjbm1" runat="server"><asp:ListItem Value="1">国家</asp:ListItem><asp:ListItem Value="2">省部</asp:ListItem><asp:ListItem Value="3">校厅</asp:ListItem><asp:ListItem Value="4">其他</asp:ListItem></asp:DropDownList><asp:Label id="lblbjbm" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "bjbm") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="drbjbm" runat="server"><asp:ListItem Value="1">国家</asp:ListItem><asp:ListItem Value="2">省部</asp:ListItem><asp:ListItem Value="3">校厅</asp:ListItem><asp:ListItem Value="4">其他</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="等级"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dj1") %><asp:Label id="lbldj" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "dj") %>' /></ItemTemplate><EditItemTemplate><asp:DropDownList id="drodj1" runat="server"></asp:DropDownList><asp:Label id="lbldj" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "dj") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="drodj" runat="server"></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="完成日期"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "field1") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtwcrq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "field1") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtwcrq" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="证书号"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zsh") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtzsh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zsh") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtzsh" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "pm") %></ItemTemplate><EditItemTemplate><asp:DropDownList id="txtpm1" runat="server" /></EditItemTemplate><FooterTemplate><asp:DropDownList id="txtpm" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
