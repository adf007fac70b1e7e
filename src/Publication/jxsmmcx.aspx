<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.jxsmmcx" %>
<html><head><title>进修生密码查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="txtxh" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="passwd" HeaderText="密码" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
