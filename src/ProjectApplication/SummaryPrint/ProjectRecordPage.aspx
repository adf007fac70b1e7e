<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.ProjectRecordPage" %>
<%@ Register TagPrefix="uc1" TagName="ssdssqbTab" Src="ssdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="BasicInfoTab" Src="../../DisciplineBuild/TutorInfo/BasicInfoTab.ascx" %>
<html><head><title>目前承担项目</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:ssdssqbTab id="SsdssqbTab1" runat="server" /><uc1:BasicInfoTab id="BasicInfoTabs" runat="server" Visible="False" />
<b>目前承担项目</b>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblXh" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="项目名称及下达编号"><ItemTemplate><asp:Label id="lbltxtxmmc" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xmmc") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtxmmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xmmc") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtxmmc" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="项目来源"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xmly1") %><asp:Label id="lblxmly" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xmly") %>' /></ItemTemplate><EditItemTemplate><asp:DropDownList id="droxmly1" runat="server"></asp:DropDownList><asp:Label id="lblxmly" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xmly") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="droxmly" runat="server"></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="项目类别"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "field11") %><asp:Label id="lblxmlb" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "field1") %>' /></ItemTemplate><EditItemTemplate><asp:DropDownList id="droxmlb1" runat="server"></asp:DropDownList><asp:Label id="lblxmlb" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "field1") %>' /></EditItemTemplate><FooterTemplate><asp:DropDownList id="droxmlb" runat="server"></asp:DropDownList></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="起讫时间"><ItemTemplate><asp:Label id="lbltxtqzsj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "qzsj") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtqzsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "qzsj") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtqzsj" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="科研经费"><ItemTemplate><asp:Label id="lbltxtkyjf" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kyjf") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtkyjf1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kyjf") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtkyjf" runat="server" /></FooterTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="本人承担任务"><ItemTemplate><asp:Label id="lbltxtbrcdrw" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "brcdrw") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox id="txtbrcdrw1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "brcdrw") %>' /></EditItemTemplate><FooterTemplate><asp:TextBox id="txtbrcdrw" runat="server" /></FooterTemplate></asp:TemplateColumn>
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
