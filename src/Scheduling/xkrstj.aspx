<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.CourseEnrollmentStats" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>选课人数统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="ddlSemester" runat="server" /> 或 <asp:DropDownList id="ddlSecondSemester" runat="server" />
课程编号:<asp:TextBox id="txtCourseCode" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
<asp:BoundColumn DataField="xsmc" HeaderText="开课院系" />
<asp:BoundColumn DataField="jsxm" HeaderText="主讲教师" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
