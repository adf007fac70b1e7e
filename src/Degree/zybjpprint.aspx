<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.zybjpprint" %>
<html><head><title>专业表决票打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
分委员会:<asp:DropDownList id="drofwh" runat="server" AutoPostBack="True" />
年度:<asp:DropDownList id="drpnf" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="drppc" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="cboXWLX" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
