<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xkgl.gclySearch" %>
<html><head><title>专业学位类别</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="dm" HeaderText="类别代码" />
<asp:BoundColumn DataField="dmmc" HeaderText="类别名称" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
