<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.wyxbyxktj_mx" %>
<html>
<head><title>外院系选本院课程学生</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程:<asp:Label id="lblkc" runat="server" /> 开课院系:<asp:Label id="lblkkyx" runat="server" /> 培养院系:<asp:Label id="lblpyyx" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="wyxbyxktj.aspx">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
