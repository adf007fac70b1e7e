<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kbcx_rkjsPrint1" %>
<html>
<head><title>课表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lbltitle" runat="server" /></h3>
<asp:Label id="StartDateLabel" runat="server" /> 打印日期:<asp:Label id="Label3" runat="server" />
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" />
<asp:Label id="Label1" runat="server" Visible="False">未排上课时间的班级</asp:Label>
<asp:DataGrid id="Datagrid2" runat="server" AutoGenerateColumns="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程" />
<asp:BoundColumn DataField="zjjs" HeaderText="主讲教师" />
<asp:BoundColumn DataField="skdd" HeaderText="上课地点" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
</Columns>
</asp:DataGrid>
<asp:Label id="Label2" runat="server" Visible="False">集中排课的班级</asp:Label>
<asp:DataGrid id="Datagrid3" runat="server" AutoGenerateColumns="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程" />
<asp:BoundColumn DataField="zjjs" HeaderText="主讲教师" />
<asp:BoundColumn DataField="skdd" HeaderText="上课地点" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
