<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.jsjNoStudy" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>计算机免修管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="drpnj" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<asp:DropDownList id="dlistmxzt" runat="server"><asp:ListItem Value="1">未免修学生</asp:ListItem><asp:ListItem Value="0">计算机免修名单</asp:ListItem></asp:DropDownList>
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
添加免修学号:<asp:TextBox id="txtxh1" runat="server" /> <asp:ImageButton id="btnInsert" runat="server" AlternateText="添加" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lbluserid" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:TemplateColumn HeaderText="免修"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">免修</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="撤消"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">撤消免修</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
