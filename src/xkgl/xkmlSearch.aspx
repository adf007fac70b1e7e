<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xkgl.xkmlSearch" %>
<html><head><title>学科门类</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="mldm" HeaderText="门类代码" />
<asp:BoundColumn DataField="mlmc" HeaderText="门类名称" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
