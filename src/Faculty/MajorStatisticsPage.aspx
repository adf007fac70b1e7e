<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Faculty.MajorStatisticsPage" %>
<html><head><title>助研统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:TextBox id="YearTextBox" runat="server" /> <asp:DropDownList id="TermList" runat="server" Visible="False" /> <asp:DropDownList id="PositionTypeList" runat="server" Visible="False" /> <asp:DropDownList id="MajorList" runat="server" Visible="False" /> <asp:DropDownList id="DepartmentList" runat="server" Visible="False" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" /> <asp:LinkButton id="Linkbutton1" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="True" />
</form>
</body></html>
