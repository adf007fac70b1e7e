<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.TeachingCoursePage" %>
<%@ Register TagPrefix="uc1" TagName="ssdssqbTab" Src="ssdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>主讲课程</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:ssdssqbTab id="SsdssqbTab1" runat="server" /><uc1:BasicInfoTab id="SsdsjbxxTab1" runat="server" Visible="False" />
<b>主讲课程</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="时间"><ItemTemplate><asp:Label id="lbltxtsj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sj") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtsj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="课程名称"><ItemTemplate><asp:Label id="lbltxtkcmc" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcmc") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtkcmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtkcmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学时"><ItemTemplate><asp:Label id="lbltxtxs" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xs") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtxs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xs") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtxs" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
