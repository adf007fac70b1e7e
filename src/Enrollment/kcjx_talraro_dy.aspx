<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.kcjx_talraro_dy" %>
<html><head><title>研究生课程教学工作量</title></head>
<body onload="window.print()"><form id="Form1" method="post" runat="server">
<h3><asp:Label id="Label1" runat="server" /></h3>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="jsbh" HeaderText="教师编号" />
<asp:BoundColumn DataField="jsxm" HeaderText="教师" />
<asp:BoundColumn DataField="termname" HeaderText="学期" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="xkrs" HeaderText="人数" />
<asp:BoundColumn DataField="bzxs" HeaderText="班型系数" />
<asp:BoundColumn DataField="kcxs" HeaderText="课程系数" />
<asp:BoundColumn DataField="jqxs" HeaderText="加权系数" />
<asp:BoundColumn DataField="gzl" HeaderText="工作量" />
</Columns>
</asp:DataGrid>
</form></body></html>
