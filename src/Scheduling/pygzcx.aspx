<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.skmdsearch1" %>
<html>
<head><title>院系上课名单查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="CollegeList" runat="server" AutoPostBack="True" />
学期:<asp:DropDownList id="TermList" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="CourseList" runat="server" AutoPostBack="True" />
课程班:<asp:DropDownList id="drobj" runat="server" AutoPostBack="True" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
课程:<asp:Label id="lblCourseName" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" PagerStyle-Visible="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="xklx" HeaderText="学位课" />
<asp:BoundColumn DataField="xksj" HeaderText="选课时间" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="term" HeaderText="学期" />
<asp:BoundColumn DataField="bjmc" HeaderText="课程班" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程" />
<asp:BoundColumn DataField="xklx" HeaderText="学位课" />
<asp:BoundColumn DataField="xksj" HeaderText="选课时间" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
