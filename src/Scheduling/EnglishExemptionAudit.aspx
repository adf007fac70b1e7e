<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.EnglishExemptionAudit" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html>
<head><title>英语免修审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="GradeDropDown" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
学号:<asp:TextBox id="StudentIdBox" runat="server" />
<asp:RadioButton id="NotPassedRadio" runat="server" GroupName="tg" Text="未免修" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdotg" runat="server" GroupName="tg" Text="已免修" AutoPostBack="True" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblRightID" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lbluserid" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">免修</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">取消免修</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
