<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.sscj_bscj" %>
<html><head><title>硕博连读生硕士成绩转入博士</title></head>
<body>
<form id="Form1" method="post" runat="server">
硕士生学号 <asp:TextBox id="txtssxh" runat="server" /> 博士生学号 <asp:TextBox id="txtbsxh" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="转入" ImageUrl="../Images/ok.gif" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
