<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bdsqwsmd_dwprint1" %>
<html><head><title>打印</title></head>
<body><form id="Form1" method="post" runat="server">
<script type="text/javascript" src="/stubs/Cell/cell.js"></script>
<object id="cWeb" width="100%" height="600"></object>
</form></body></html>
