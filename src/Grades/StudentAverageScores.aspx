<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.StudentAverageScores" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生平均成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="DepartmentDropDown" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="drozy" runat="server" />
学期:<asp:DropDownList id="TermDropDown" runat="server" /> 学号:<asp:TextBox id="StudentIdBox" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="pjcj" HeaderText="平均成绩" SortExpression="pjcj" />
<asp:BoundColumn DataField="zf" HeaderText="总分" SortExpression="zf" />
<asp:BoundColumn DataField="kcs" HeaderText="课程数" SortExpression="kcs" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
