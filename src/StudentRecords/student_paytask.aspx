<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_paytask" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生欠费管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<asp:DropDownList id="dlistqf" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">欠费</asp:ListItem><asp:ListItem Value="0">正常</asp:ListItem></asp:DropDownList>
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton>
<asp:Label id="lblRightID" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="18" AllowSorting="True" PagerStyle-Visible="False">
<Columns>
<asp:TemplateColumn HeaderText="学号" SortExpression="xh"><ItemTemplate><asp:Label id="lbluserid" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="nj" HeaderText="年级" SortExpression="nj" />
<asp:BoundColumn DataField="qfmc" HeaderText="欠费状态" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update" Text='<%# DataBinder.Eval(Container.DataItem, "czmc") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
