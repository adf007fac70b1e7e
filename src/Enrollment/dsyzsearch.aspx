<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dsyzSearch" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>导师延招查询</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师延招查询</b><br>
延招日期从 <asp:TextBox id="txtbsj" runat="server" Columns="10" /> 到 <asp:TextBox id="txtesj" runat="server" Columns="10" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="sxzy" HeaderText="所学专业" />
<asp:BoundColumn DataField="yzcs" HeaderText="延招次数" />
<asp:BoundColumn DataField="yzrq" HeaderText="延招日期" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form></body></html>
