<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyjhcx_yxms" %>
<html>
<head><title>学生培养计划</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:Label id="lblxh" runat="server" /> 姓名:<asp:Label id="lblxm" runat="server" />
<asp:HyperLink id="lnkExit" runat="server">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="xklx" HeaderText="课程性质" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kcxs" HeaderText="学时" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
