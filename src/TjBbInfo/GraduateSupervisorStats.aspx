<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.TjBbInfo.GraduateSupervisorStats" %>
<html><head><title>研究生指导教师情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="dslb" HeaderText="导师类别" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
<asp:BoundColumn DataField="nrs" HeaderText="其中女" />
<asp:BoundColumn DataField="zgrs" HeaderText="其中在岗" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
