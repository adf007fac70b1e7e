<%@ Page Language="C#" AutoEventWireup="false" Inherits="Pelvaro.StudentRecords.StudentSummaryPage" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="dcwc" Namespace="Dundas.Charting.WebControl" Assembly="DundasWebChart" %>
<html><head><title>专业学位研究生信息统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server">专业学位研究生信息统计</asp:Label> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /><br>
<uc1:SeachSel id="SeachSel2" runat="server" /><br>
<uc1:SeachSel id="SeachSel3" runat="server" /><br>
<uc1:SeachSel id="SeachSel4" runat="server" /><br>
按<asp:DropDownList id="drpGroup" runat="server">
<asp:ListItem Value="">不分组</asp:ListItem>
<asp:ListItem Value="py_xs.xsmc">院系</asp:ListItem>
<asp:ListItem Value="XK_SBXWZY.XWZYMC">专业</asp:ListItem>
<asp:ListItem Value="xj.nj">年级</asp:ListItem>
</asp:DropDownList>
<asp:Label id="lblSum" runat="server">统计项目:</asp:Label><asp:DropDownList id="drpSum" runat="server">
<asp:ListItem Value="">--请选择--</asp:ListItem>
<asp:ListItem Value="xb">性别</asp:ListItem>
<asp:ListItem Value="xslb">学生类别</asp:ListItem>
<asp:ListItem Value="gj">国籍</asp:ListItem>
<asp:ListItem Value="zzmm">政治面貌</asp:ListItem>
<asp:ListItem Value="xsly">生源地</asp:ListItem>
<asp:ListItem Value="rxfs">入学方式</asp:ListItem>
<asp:ListItem Value="mz">民族</asp:ListItem>
<asp:ListItem Value="csrq">年龄</asp:ListItem>
<asp:ListItem Value="yxsh">院系</asp:ListItem>
<asp:ListItem Value="XWZYDM">专业</asp:ListItem>
</asp:DropDownList><asp:RequiredFieldValidator id="reqSum" runat="server" ControlToValidate="drpSum" ErrorMessage="请选择统计项目" />
<input id="cmdQuery" type="image" alt="统计" runat="server" />
<table id="tblSum" runat="server"><tr><td>
<asp:Label id="Label12" runat="server">统计信息</asp:Label>
<asp:DataGrid id="dgdData" runat="server" AutoGenerateColumns="False" />
</td></tr></table>
<table id="tblChart" runat="server"><tr><td>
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
