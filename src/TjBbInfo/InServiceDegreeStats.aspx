<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.TjBbInfo.InServiceDegreeStats" %>
<html><head><title>在职人员攻读博士,硕士学位分科学学生数</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度 <asp:TextBox id="YearInput" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="zymc" HeaderText="专业学位专业" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
