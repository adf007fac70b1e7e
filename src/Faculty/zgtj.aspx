<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.zgtj" %>
<html><head><title>助管统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:TextBox id="txtnd" runat="server" /> <asp:DropDownList id="drpxq" runat="server" Visible="False" /> <asp:DropDownList id="drpgwlx" runat="server" Visible="False" /> <asp:DropDownList id="drpzy" runat="server" Visible="False" /> <asp:DropDownList id="drpyx" runat="server" Visible="False" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:LinkButton id="Linkbutton1" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="True" />
</form>
</body></html>
