<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.ProjectPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>主持指导工程情况</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="SsdssqbTab1" runat="server" />
<uc1:BasicInfoTab id="BasicInfoTab" runat="server" Visible="False" />
<b>主持指导工程情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xmmc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtxmmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xmmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtxmmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="任务来源"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "rwly1") %><asp:Label id="lblrwly" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "rwly") %>' /></ItemTemplate><EditItemTemplate><asp:DropDownList id="drorwly1" runat="server"></asp:DropDownList><asp:Label id="lblrwly" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "rwly") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="drorwly" runat="server"></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="完成形式"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "wcxs") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtwcxs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "wcxs") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtwcxs" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="完成日期"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "field1") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtwcrq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "field1") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtwcrq" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="鉴定验收单位"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jdysdw") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtjdysdw1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jdysdw") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtjdysdw" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="主要结论"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zyjl") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtzyjl1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zyjl") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtzyjl" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
