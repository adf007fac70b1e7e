<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkjf_view" %>
<html><head><title>重点学科经费</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="dwjf" HeaderText="到位经费" />
<asp:BoundColumn DataField="bkrq" HeaderText="拨款日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="jfly" HeaderText="经费来源" />
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:BoundColumn DataField="jbr" HeaderText="经办人" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
