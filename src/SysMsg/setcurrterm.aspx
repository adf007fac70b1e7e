<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.setcurrterm" %>
<html><head><title>设置当前学期</title></head>
<body>
<form id="Form1" method="post" runat="server">
当前学期:<asp:Label id="lbldqxq" runat="server" /><br>
设为:<asp:DropDownList id="drpterm" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="设置" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
