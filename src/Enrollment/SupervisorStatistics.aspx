<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.SupervisorStatistics" %>
<html><head><title>导师所带学生统计</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师所带学生统计</b><br>
院系:<asp:DropDownList id="drossyx" runat="server" AutoPostBack="True" /> 导师:<asp:DropDownList id="SupervisorDropDown" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sdxs" HeaderText="所带学生数" />
</Columns>
</asp:DataGrid>
</form></body></html>
