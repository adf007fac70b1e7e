<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englishCreditGen" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>学位英语免修学分生成</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="drpnj" runat="server" AutoPostBack="True" /> <uc1:SearchYx id="SearchYx1" runat="server" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<asp:RadioButton id="rdoxls" runat="server" GroupName="xl" Text="学历生" /> <asp:RadioButton id="rdofxls" runat="server" GroupName="xl" Text="非学历生" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Button id="button1" runat="server" Text="生成免修学分" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lbluserid" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
