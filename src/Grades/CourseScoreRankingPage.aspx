<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseScoreRankingPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchXq" Src="../SearchXq.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>课程成绩排名</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchXq id="searchterm1" runat="server" />
院系:<asp:DropDownList id="ddlCollege" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="drokc" runat="server" /><br>
分数线:<asp:TextBox id="txtMinScore" runat="server" Width="40" Text="0" /> 前:<asp:TextBox id="txtTopPercent" runat="server" Width="40" Text="100" />%
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="xwk" HeaderText="学位课" />
<asp:BoundColumn DataField="khcj" HeaderText="成绩" SortExpression="khcj" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
