<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyInfo5" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>出版著作教材情况</title></head>
<body><form id="Form1" method="post" runat="server">
<span style="display:none"><uc1:BasicInfoTab id="SsdsjbxxTab1" runat="server" /></span>
<b>出版著作教材情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类别"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "lb1") %></ItemTemplate><EditItemTemplate><asp:DropDownList id="drolb1" runat="server"><asp:ListItem Value="1">专著</asp:ListItem><asp:ListItem Value="2">教材</asp:ListItem></asp:DropDownList><asp:Label id="lbllb" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "lb") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="drolb" runat="server"><asp:ListItem Value="1">专著</asp:ListItem><asp:ListItem Value="2">教材</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="出版单位"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cbdw") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtcbdw1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "cbdw") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtcbdw" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="日期"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "rq", "{0:yyyy-MM-dd}") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtrq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "rq", "{0:yyyy-MM-dd}") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtrq" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "pm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtpm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "pm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtpm" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
