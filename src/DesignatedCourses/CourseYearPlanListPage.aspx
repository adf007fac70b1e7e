<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.CourseYearPlanListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>重点学科年度计划与总结</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="YearDropDownList" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:DropDownList id="CourseDropDownList" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:HyperLinkColumn DataTextField="gzjh" DataNavigateUrlField="gzjh" DataNavigateUrlFormatString="../zdxk/UpLoadFiles/{0}" HeaderText="工作计划" Target="_blank" />
<asp:HyperLinkColumn DataTextField="gzzj" DataNavigateUrlField="gzzj" DataNavigateUrlFormatString="../zdxk/UpLoadFiles/{0}" HeaderText="工作总结" Target="_blank" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" Visible="False" />
</form>
</body></html>
