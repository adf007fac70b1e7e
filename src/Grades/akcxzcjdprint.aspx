<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.akcxzcjdprint" %>
<html><head><title>选择成绩登记表</title></head>
<body>
<form id="Form1" method="post" runat="server">
硕士生: <asp:LinkButton id="ssxwk" runat="server">学位课</asp:LinkButton> <asp:LinkButton id="ssbxk" runat="server">必修课</asp:LinkButton> <asp:LinkButton id="ssxxk" runat="server">选修课</asp:LinkButton> <asp:LinkButton id="ssbuxk" runat="server">补修课</asp:LinkButton><br>
博士生: <asp:LinkButton id="bsxwk" runat="server">学位课</asp:LinkButton> <asp:LinkButton id="bsxxk" runat="server">选修课</asp:LinkButton>
</form>
</body></html>
