<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.StudentScoreSummary" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生成绩汇总</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="DepartmentDropDown" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="drozy" runat="server" />
学期:<asp:DropDownList id="TermDropDown" runat="server" /> 年级:<asp:DropDownList id="dronj" runat="server" /> 课程编号:<asp:TextBox id="CourseCodeTextBox" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
