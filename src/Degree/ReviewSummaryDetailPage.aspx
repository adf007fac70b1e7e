<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.ReviewSummaryDetailPage" %>
<html><head><title>学位讨论汇总表明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="FwhNameLabel" runat="server" /> <asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">关闭</asp:LinkButton>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="jg" HeaderText="讨论结果" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
