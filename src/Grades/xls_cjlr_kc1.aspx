<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjlr_kc1" %>
<html><head><title>课程成绩打印</title></head>
<body onload="window.print()">
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
