<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.TjBbInfo.StudentSourceStats" %>
<html><head><title>在校学生来源情况统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xsly" HeaderText="考生来源" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
