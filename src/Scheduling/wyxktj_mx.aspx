<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.WebCourseSelectionDetail" %>
<html>
<head><title>选外院课程学生</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程:<asp:Label id="lblCourse" runat="server" /> 开课院系:<asp:Label id="lblOfferingCollege" runat="server" /> 培养院系:<asp:Label id="lblCultivationCollege" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="wyxktj.aspx">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
