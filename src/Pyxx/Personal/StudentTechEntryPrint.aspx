<%@ Page Language="C#" AutoEventWireup="false" Inherits="Pyxx.Personal.StudentTechEntryPrint" %>
<html><head><title>学生科技成果登记表</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号 <asp:Label id="lblxh" runat="server" /> 姓名 <asp:Label id="lblxm" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="cgmc" HeaderText="成果名称" />
<asp:BoundColumn DataField="hjsj" HeaderText="获奖时间" />
<asp:BoundColumn DataField="pm" HeaderText="排名" />
<asp:BoundColumn DataField="hjjb" HeaderText="获奖级别" />
<asp:BoundColumn DataField="hjdc" HeaderText="获奖等次" />
<asp:BoundColumn DataField="sfhzl" HeaderText="获专利" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
