<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.bdsqjfmdprint" %>
<html><head><title>博导申请交费名单</title></head>
<body onload="window.print()"><form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="userid" HeaderText="申请人代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="dszh" HeaderText="转账账号" />
<asp:BoundColumn DataField="je" HeaderText="金额" />
</Columns>
</asp:DataGrid>
</form></body></html>
