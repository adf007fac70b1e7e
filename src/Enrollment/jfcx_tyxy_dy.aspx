<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.jfcx_tyxy_dy" %>
<html><head><title>研究生科研业务费导师签收表</title></head>
<body onload="window.print()"><form id="Form1" method="post" runat="server">
<h3><asp:Label id="Label1" runat="server" /></h3>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="ds" HeaderText="导师" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="lb" HeaderText="类别" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xkmc" HeaderText="一级学科" />
<asp:BoundColumn DataField="jf" HeaderText="经费" />
<asp:BoundColumn DataField="qs" HeaderText="导师签收" />
<asp:BoundColumn DataField="hs" Visible="False" />
</Columns>
</asp:DataGrid>
</form></body></html>
