<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_tree" %>
<%@ Register TagPrefix="iewc" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<html><head><title>标准码</title></head>
<body>
<form id="Form1" method="post" runat="server">
<iewc:TreeView id="TreeView1" runat="server" />
<asp:Label id="lbl_Curnodeid" runat="server" Visible="False" /><asp:Label id="lblParentID" runat="server" Visible="False" /><asp:Label id="lbl_Error" runat="server" ForeColor="Red" />
</form>
</body></html>
