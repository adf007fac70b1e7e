<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Notice.NoticeDeletePage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>通知公告管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
发布日期 从<asp:TextBox id="StartDateBox" runat="server" /> 到<asp:TextBox id="EndDateBox" runat="server" /> <input id="cmdQuery" type="image" runat="server" alt="查询" />
<asp:LinkButton id="cmdAdd" runat="server">发布</asp:LinkButton><asp:LinkButton id="cmdRefresh" runat="server" Visible="False" /><asp:LinkButton id="lnkToExcel" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PageSize="10" DataKeyField="tzid">
<PagerStyle Visible="False" />
<Columns>
<asp:HyperLinkColumn DataTextField="tm" HeaderText="标题" SortExpression="tm" DataNavigateUrlField="tzid" DataNavigateUrlFormatString="NoticeDetailPage.aspx?id={0}" Target="_blank" />
<asp:BoundColumn DataField="zt" HeaderText="发布人" />
<asp:BoundColumn DataField="rq" HeaderText="发布日期" SortExpression="rq" DataFormatString="{0:yyyy-MM-dd}" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="linkDel" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
