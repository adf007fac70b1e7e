<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.TjBbInfo.StudentChangeStatisticsPage" %>
<html><head><title>学生变动情况统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度 <asp:TextBox id="YearTextBox" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="ydlb" HeaderText="异动类别" />
<asp:BoundColumn DataField="rs" HeaderText="人次" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
