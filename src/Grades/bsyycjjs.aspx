<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.bsyycjjs" %>
<html><head><title>博士英语成绩计算</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="tbl1" runat="server">
<tr><td><asp:Image id="Image1" runat="server" /> 博士英语成绩计算 <asp:Image id="Image2" runat="server" /></td></tr>
<tr><td>年级 <asp:DropDownList id="drpnj" runat="server" />
<asp:LinkButton id="btnjs" runat="server">计算</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink></td></tr>
</table>
</form>
</body></html>
