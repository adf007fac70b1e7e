<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Notice.tzgglist" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>通知公告</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" Visible="False" />
发布日期 从<asp:TextBox id="kssj" runat="server" /> 到<asp:TextBox id="jssj" runat="server" /> <input id="cmdQuery" type="image" runat="server" alt="查询" />
<asp:LinkButton id="cmdAdd" runat="server" OnClientClick="location.href='tzggedit.aspx';return false;">发布</asp:LinkButton><asp:LinkButton id="cmdRefresh" runat="server" Visible="False" /><asp:LinkButton id="lnkToExcel" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PageSize="10">
<PagerStyle Visible="False" />
<Columns>
<asp:HyperLinkColumn DataTextField="tm" HeaderText="标题" SortExpression="tm" DataNavigateUrlField="tzid" DataNavigateUrlFormatString="tzggedit.aspx?id={0}" />
<asp:BoundColumn DataField="zt" HeaderText="发布人" />
<asp:BoundColumn DataField="rq" HeaderText="发布日期" SortExpression="rq" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
