<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyInfoBs6" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>发表论文情况</title></head>
<body><form id="Form1" method="post" runat="server">
<span style="display:none"><uc1:BasicInfoTab id="BasicInfoTab" runat="server" /></span>
<b>发表论文情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="论文题目"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "lwtm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtlwtm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lwtm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtlwtm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="刊物名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kwmc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtkwmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kwmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtkwmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="国内外"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gnw1") %></ItemTemplate><EditItemTemplate><asp:DropDownList id="drpgnw1" runat="server"><asp:ListItem Value="0">国内</asp:ListItem><asp:ListItem Value="1">国外</asp:ListItem></asp:DropDownList><asp:Label id="lblgnw" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "gnw") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="drpgnw" runat="server"><asp:ListItem Value="0">国内</asp:ListItem><asp:ListItem Value="1">国外</asp:ListItem></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="收录"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ei1") %></ItemTemplate><EditItemTemplate><asp:Label id="lblei" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "ei") %>' /><asp:CheckBox id="chkei1" runat="server" Text="EI" /><asp:Label id="lblsci" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sci") %>' /><asp:CheckBox id="chksci1" runat="server" Text="SCI" /><asp:Label id="lblistp" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "istp") %>' /><asp:CheckBox id="chkistp1" runat="server" Text="ISTP" /></EditItemTemplate><FooterTemplate><asp:CheckBox id="chkei" runat="server" Text="EI" /><asp:CheckBox id="chksci" runat="server" Text="SCI" /><asp:CheckBox id="chkistp" runat="server" Text="ISTP" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="卷期"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jq") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtjq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jq") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtjq" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "pm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtpm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "pm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtpm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update" CausesValidation="False">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update" CausesValidation="False">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<span style="display:none"><asp:CheckBox id="chkei" runat="server" /><asp:CheckBox id="chksci" runat="server" /><asp:CheckBox id="chkistp" runat="server" /></span>
</form></body></html>
