<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.CourseSelectionPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>重点学科维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="xkdm" HeaderText="学科代码" />
<asp:BoundColumn DataField="xkmc" HeaderText="学科名称" />
<asp:BoundColumn DataField="yx" HeaderText="院系" />
<asp:BoundColumn DataField="xklb" HeaderText="学科类别" />
<asp:BoundColumn DataField="Xgyjxkmc" HeaderText="相关一级学科" />
<asp:BoundColumn DataField="pc" HeaderText="批次" />
<asp:BoundColumn DataField="fwh" HeaderText="发文号" />
<asp:HyperLinkColumn DataTextField="sqs" DataNavigateUrlField="sqs" DataNavigateUrlFormatString="../zdxk/UpLoadFiles/{0}" HeaderText="申请书" />
<asp:HyperLinkColumn DataTextField="zqjcbg" DataNavigateUrlField="zqjcbg" DataNavigateUrlFormatString="../zdxk/UpLoadFiles/{0}" HeaderText="中期检查报告" />
<asp:HyperLinkColumn DataTextField="qmjcbg" DataNavigateUrlField="qmjcbg" DataNavigateUrlFormatString="../zdxk/UpLoadFiles/{0}" HeaderText="期满检查报告" />
<asp:HyperLinkColumn Text="经费" DataNavigateUrlField="id" DataNavigateUrlFormatString="zdxkjbxx_xkjf_view.aspx?id={0}" HeaderText="经费" />
<asp:HyperLinkColumn Text="队伍" DataNavigateUrlField="id" DataNavigateUrlFormatString="zdxkjbxx_xkddqk_view.aspx?id={0}" HeaderText="学科队伍" />
<asp:HyperLinkColumn Text="项目" DataNavigateUrlField="id" DataNavigateUrlFormatString="zdxkjbxx_xkxm_view.aspx?id={0}" HeaderText="学科项目" />
<asp:HyperLinkColumn Text="计划总结" DataNavigateUrlField="id" DataNavigateUrlFormatString="CourseYearPlanListPage.aspx?id={0}" HeaderText="年度计划与总结" />
<asp:HyperLinkColumn Text="查看" DataNavigateUrlField="id" DataNavigateUrlFormatString="zdxkjbxx_edit.aspx?id={0}&amp;Action=view" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
