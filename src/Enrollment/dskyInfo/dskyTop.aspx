<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyTop" %>
<html><head><title>导师科研信息</title></head>
<body><form id="Form1" runat="server">
<b>导师科研信息</b> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="../../index.aspx" Target="_top">返回</asp:HyperLink>
</form></body></html>
