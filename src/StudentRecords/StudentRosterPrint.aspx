<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentRosterPrint" %>
<%@ Register TagPrefix="uc1" TagName="SearchStudentCategory" Src="../SearchStudentCategory.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>学历生名单打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchStudentCategory id="CategoryFilter" runat="server" />
<uc1:SearchNj id="SearchNj1" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">打印名单</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" SortExpression="xb" />
<asp:BoundColumn DataField="mc" HeaderText="专业" SortExpression="mc" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" SortExpression="dsxm" />
<asp:BoundColumn DataField="xz" HeaderText="学制" />
<asp:BoundColumn DataField="xxnx" HeaderText="学习年限" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
