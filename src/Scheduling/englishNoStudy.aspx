<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englishNoStudy" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>英语免修管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="drpnj" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<asp:RadioButton id="rdofhmxtj" runat="server" GroupName="md" Text="符合免修条件" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoyymxmd" runat="server" GroupName="md" Text="英语免修名单" AutoPostBack="True" />
<asp:RadioButton id="rdoxls" runat="server" GroupName="xl" Text="学历生" /> <asp:RadioButton id="rdofxls" runat="server" GroupName="xl" Text="非学历生" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
添加免修学号:<asp:TextBox id="txtxh1" runat="server" /> <asp:ImageButton id="btnInsert" runat="server" AlternateText="添加" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lbluserid" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="免修学期数"><ItemTemplate><asp:Label id="lblxqs" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /><asp:DropDownList id="drpxqs" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="免修"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">免修通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="撤消"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">撤消免修</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
