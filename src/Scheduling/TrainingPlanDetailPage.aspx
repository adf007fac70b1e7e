<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TrainingPlanDetailPage" %>
<html><head><title>培养计划课程明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程:<asp:Label id="CourseCodeLabel" runat="server" /> <asp:Label id="CourseNameLabel" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="TrainingPlanStatisticsPage.aspx">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
