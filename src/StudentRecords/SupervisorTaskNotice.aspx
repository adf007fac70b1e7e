<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.SupervisorTaskNotice" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxDs" Src="../SearchYxDs.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>导师任务通知书</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxDs id="SearchYxDs1" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" SortExpression="rxrq" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
