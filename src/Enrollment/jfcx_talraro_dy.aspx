<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.jfcx_talraro_dy" %>
<html><head><title>导师经费</title></head>
<body onload="window.print()"><form id="Form1" method="post" runat="server">
<h3><asp:Label id="Label1" runat="server" />导师经费</h3>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="ds" HeaderText="导师" />
<asp:BoundColumn DataField="lb" HeaderText="类别" />
<asp:BoundColumn DataField="ynjrs" HeaderText="一年级人数" />
<asp:BoundColumn DataField="enjrs" HeaderText="二年级人数" />
<asp:BoundColumn DataField="snjrs" HeaderText="三年级人数" />
<asp:BoundColumn DataField="jf" HeaderText="经费" />
<asp:BoundColumn DataField="hj" HeaderText="导师合计" />
<asp:BoundColumn DataField="sm" HeaderText="说明" />
<asp:BoundColumn DataField="hs" Visible="False" />
</Columns>
</asp:DataGrid>
</form></body></html>
