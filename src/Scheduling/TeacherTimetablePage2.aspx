<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TeacherTimetablePage2" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html>
<head><title>任课教师排课冲突</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
	<Columns>
		<asp:BoundColumn DataField="jsbh" HeaderText="教师编号" />
		<asp:BoundColumn DataField="jsxm" HeaderText="姓名" />
		<asp:BoundColumn DataField="xbm" HeaderText="性别" />
		<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
		<asp:BoundColumn DataField="kcmc" HeaderText="课程" />
		<asp:BoundColumn HeaderText="冲突" />
		<asp:HyperLinkColumn Text="设置" DataNavigateUrlField="jsbh" DataNavigateUrlFormatString="TeacherTimetableEditPage.aspx?jsbh={0}" />
	</Columns>
</asp:DataGrid>
</form>
</body>
</html>
