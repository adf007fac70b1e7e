<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.TeachingWorkloadPrint" %>
<html><head><title>研究生指导教学工作量</title></head>
<body onload="window.print()"><form id="Form1" method="post" runat="server">
<h3><asp:Label id="Label1" runat="server" /></h3>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="ynjrs" HeaderText="一年级" />
<asp:BoundColumn DataField="enjrs" HeaderText="二年级" />
<asp:BoundColumn DataField="snjrs" HeaderText="三年级" />
<asp:BoundColumn DataField="gzl" HeaderText="工作量" />
</Columns>
</asp:DataGrid>
</form></body></html>
