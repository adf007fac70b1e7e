<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.fbrcxxView" %>
<html><head><title>发布信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox id="txtid" runat="server" Visible="False" />
标题:<asp:TextBox id="txtbt" runat="server" ReadOnly="True" /><br />
发布单位:<asp:TextBox id="txtfbdw" runat="server" ReadOnly="True" /><br />
发布日期:<asp:TextBox id="txtfbrq" runat="server" ReadOnly="True" /> 截止日期:<asp:TextBox id="txtJZRQ" runat="server" ReadOnly="True" /><br />
<asp:Label id="lblnr" runat="server" /><br />
<asp:HyperLink id="linkfj" runat="server" /><asp:TextBox id="txtfj" runat="server" Visible="False" />
</form>
</body></html>
