<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.TjBbInfo.GraduateTrainingTypeStatsPage" %>
<html><head><title>研究生分培养类别统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级 <asp:DropDownList id="GradeList" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xslb" HeaderText="培养类别" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
