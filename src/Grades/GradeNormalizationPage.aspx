<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GradeNormalizationPage" %>
<html><head><title>成绩标准化</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Image id="Image1" runat="server" AlternateText="成绩标准化" />
当前学期:<asp:Label id="lblCtermname" runat="server" />(<asp:Label id="lblCtermcode" runat="server" />)
<table id="ProgressTable" runat="server"><tr><td><asp:Image id="Image2" runat="server" AlternateText="进度" /></td></tr></table>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
