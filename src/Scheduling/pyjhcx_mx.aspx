<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyjhcx_mx" %>
<html>
<head><title>培养计划选课学生</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程:<asp:Label id="lblkcbh" runat="server" /> <asp:Label id="lblkcmc" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="xklx" HeaderText="课程性质" />
<asp:BoundColumn DataField="zt" HeaderText="状态" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
