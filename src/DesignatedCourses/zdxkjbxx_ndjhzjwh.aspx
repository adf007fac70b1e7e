<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.ZdxkAnnualPlanList" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>重点学科年度计划与总结</title></head>
<body>
<form id="Form1" method="post" runat="server">
重点学科:<asp:DropDownList id="drpzdxk" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:HyperLinkColumn DataTextField="gzjh" DataNavigateUrlField="gzjh" DataNavigateUrlFormatString="../zdxk/UpLoadFiles/{0}" HeaderText="工作计划" Target="_blank" />
<asp:HyperLinkColumn DataTextField="gzzj" DataNavigateUrlField="gzzj" DataNavigateUrlFormatString="../zdxk/UpLoadFiles/{0}" HeaderText="工作总结" Target="_blank" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
