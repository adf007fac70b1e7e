<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.jsmmcx" %>
<html>
<head><title>教师密码查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
教师编号:<asp:TextBox id="txtxh" runat="server" /> 教师姓名:<asp:TextBox id="txtjsxm" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="jsbh" HeaderText="教师编号" />
<asp:BoundColumn DataField="jsxm" HeaderText="教师姓名" />
<asp:BoundColumn DataField="passwd" HeaderText="密码" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
