<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kcxxwh_jslist" %>
<html>
<head><title>教师课程信息维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程编号:<asp:TextBox id="txtSearch" runat="server" /> 课程名称:<asp:TextBox id="CourseNameSearchBox" runat="server" />
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server" Visible="False">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PagerStyle-Mode="NumericPages">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="总学时" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="kcbh" DataNavigateUrlFormatString="kcxxwh_jsedit.aspx?kcbh={0}" HeaderText="编辑" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
