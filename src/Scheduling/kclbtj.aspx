<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kclbtj" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html>
<head><title>课程类别统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kclbm" HeaderText="类别代码" />
<asp:BoundColumn DataField="kclb" HeaderText="课程类别" />
<asp:BoundColumn DataField="sumkc" HeaderText="课程数" />
<asp:TemplateColumn HeaderText="课程"><ItemTemplate><asp:LinkButton id="lnkMc" runat="server" CommandName="Update">课程名称</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
