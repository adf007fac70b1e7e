<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.englisClassList" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="dcwc" Namespace="Dundas.Charting.WebControl" Assembly="DundasWebChart" %>
<html><head><title>学位英语分班名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="dlistnj" runat="server" /> <uc1:SearchYx id="SearchYx1" runat="server" /> 班级类别:<asp:DropDownList id="drpfblb" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblnum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="cj" HeaderText="入学英语成绩" />
<asp:BoundColumn DataField="bjlb" HeaderText="班级类别" />
</Columns>
</asp:DataGrid>
<table id="tblChart" runat="server" visible="false"><tr><td><dcwc:Chart id="Chart1" runat="server" /></td></tr></table>
</form>
</body></html>
