<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.PaperPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>发表论文情况</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="bsdssqbTab1" runat="server" />
<uc1:BasicInfoTab id="BasicInfoTab" runat="server" Visible="False" />
<b>发表论文情况</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="论文题目"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "lwtm") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtlwtm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "lwtm") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtlwtm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="刊物名称"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kwmc") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtkwmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kwmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtkwmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="刊物类型"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "gnw1") %></ItemTemplate><EditItemTemplate><asp:DropDownList id="drpgnw1" runat="server" /><asp:Label id="lblgnw" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "gnw") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="drpgnw" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="收录情况"><ItemTemplate><asp:Label id="lblei" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ei") %>' /><asp:Label id="lblsci" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sci") %>' /><asp:Label id="lblistp" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "istp") %>' /></ItemTemplate><EditItemTemplate><asp:CheckBox id="chkei1" runat="server" Text="EI" /><asp:CheckBox id="chksci1" runat="server" Text="SCI" /><asp:CheckBox id="chkistp1" runat="server" Text="ISTP" /><asp:Label id="lblei" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "ei") %>' /><asp:Label id="lblsci" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sci") %>' /><asp:Label id="lblistp" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "istp") %>' /></EditItemTemplate><FooterTemplate><asp:CheckBox id="chkei" runat="server" Text="EI" /><asp:CheckBox id="chksci" runat="server" Text="SCI" /><asp:CheckBox id="chkistp" runat="server" Text="ISTP" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="年期"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jq") %></ItemTemplate><EditItemTemplate><asp:TextBox id="txtjq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jq") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtjq" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="排名"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "pm") %></ItemTemplate><EditItemTemplate><asp:DropDownList id="txtpm1" runat="server" /></EditItemTemplate><FooterTemplate><asp:DropDownList id="txtpm" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作">
<ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit" CausesValidation="False">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update" CausesValidation="False">更新</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update" CausesValidation="False">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:CheckBox id="chkei" runat="server" Visible="False" /><asp:CheckBox id="chksci" runat="server" Visible="False" /><asp:CheckBox id="chkistp" runat="server" Visible="False" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
