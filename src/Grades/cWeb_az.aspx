<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.cWeb_az" %>
<html><head><title>安装打印控件</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>打印成绩单需要华表(Cell)打印控件。</p>
<asp:Button id="btnazdykj" runat="server" Text="安装打印控件" /> <asp:Button id="btnqx" runat="server" Text="取消" />
</form>
</body></html>
