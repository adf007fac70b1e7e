<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.xwsytotal_ly" %>
<%@ Register TagPrefix="dcwc" Namespace="Dundas.Charting.WebControl" Assembly="DundasWebChart" %>
<html><head><title>学位授予情况统计(专业学位领域)</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server">学位授予情况统计(专业学位领域)</asp:Label> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
授学位年度:<asp:DropDownList id="drpnf" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="drppc" runat="server" />
领域类别:<asp:DropDownList id="drplylb" runat="server" />
<input id="cmdQuery" type="image" alt="统计" runat="server" />
<asp:LinkButton id="LinkButton1" runat="server">打印</asp:LinkButton>
<table id="tblSum" runat="server"><tr><td>

<asp:DataGrid id="dgdData" runat="server" AutoGenerateColumns="False" />
</td></tr></table>
<asp:Label id="Label13" runat="server">数据图表</asp:Label>
<asp:RadioButtonList id="radGraph" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
<asp:ListItem Value="Pie" Selected="True">饼图</asp:ListItem>
<asp:ListItem Value="Column">柱状图</asp:ListItem>
<asp:ListItem Value="Line">折线图</asp:ListItem>
</asp:RadioButtonList>
<dcwc:Chart id="Chart1" runat="server" Width="500" Height="320" />
</form>
</body></html>
