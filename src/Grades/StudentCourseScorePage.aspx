<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.StudentCourseScorePage" %>
<%@ Register TagPrefix="uc1" TagName="SearchXq" Src="../SearchXq.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>专业学位学生课程成绩排名</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchXq id="searchterm1" runat="server" />
院系:<asp:DropDownList id="ddlDepartment" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="drokc" runat="server" /><br>
分数线:<asp:TextBox id="txtScoreLine" runat="server" Width="40" Text="0" /> 前:<asp:TextBox id="txtTopPercent" runat="server" Width="40" Text="100" />%
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xwk" HeaderText="学位课" />
<asp:BoundColumn DataField="khcj" HeaderText="成绩" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
