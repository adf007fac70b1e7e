<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseAverageQueryPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchXq" Src="../SearchXq.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>课程平均成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchXq id="searchterm1" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" SortExpression="kcbh" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" SortExpression="kcmc" />
<asp:BoundColumn DataField="zdcj" HeaderText="最高成绩" SortExpression="zdcj" />
<asp:BoundColumn DataField="zxcj" HeaderText="最低成绩" SortExpression="zxcj" />
<asp:BoundColumn DataField="pjcj" HeaderText="平均成绩" SortExpression="pjcj" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
