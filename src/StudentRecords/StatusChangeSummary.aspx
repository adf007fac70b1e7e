<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StatusChangeSummary" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="dcwc" Namespace="Dundas.Charting.WebControl" Assembly="DundasWebChart" %>
<html><head><title>学生异动情况统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server">学生异动情况统计</asp:Label> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
异动日期:<asp:TextBox id="txtRqb" runat="server" />至<asp:TextBox id="txtRqe" runat="server" />
按<asp:DropDownList id="drpGroup" runat="server">
<asp:ListItem Value="">不分组</asp:ListItem>
<asp:ListItem Value="py_xs.xsmc">院系</asp:ListItem>
<asp:ListItem Value="py_zy.mc">专业</asp:ListItem>
<asp:ListItem Value="xj.nj">年级</asp:ListItem>
<asp:ListItem Value="xk_dsxx.dsxm">导师</asp:ListItem>
</asp:DropDownList>统计
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="LinkButton1" runat="server">打印</asp:LinkButton>
<table id="tblSum" runat="server"><tr><td>
<asp:Label id="Label12" runat="server">统计信息</asp:Label>
<asp:DataGrid id="dgdData" runat="server" AutoGenerateColumns="False" />
<asp:Label id="Label13" runat="server">数据图表</asp:Label>
<asp:RadioButtonList id="radGraph" runat="server" AutoPostBack="True" RepeatDirection="Horizontal">
<asp:ListItem Value="Pie" Selected="True">饼图</asp:ListItem>
<asp:ListItem Value="Column">柱状图</asp:ListItem>
<asp:ListItem Value="Line">折线图</asp:ListItem>
</asp:RadioButtonList>
<dcwc:Chart id="Chart1" runat="server" Width="500" Height="320" />
</td></tr></table>
</form>
</body></html>
