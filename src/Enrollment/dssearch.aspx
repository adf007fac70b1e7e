<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dssearch" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="dcwc" Namespace="Dundas.Charting.WebControl" Assembly="DundasWebChart" %>
<html><head><title>导师信息查询统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<img id="IMG0" runat="server" alt="" /><asp:LinkButton id="ListTabLink" runat="server">导师列表</asp:LinkButton><img id="IMG1" runat="server" alt="" />
<img id="IMG2" runat="server" alt="" /><asp:LinkButton id="SummaryTabLink" runat="server">分类统计</asp:LinkButton><img id="IMG3" runat="server" alt="" />
<img id="IMG4" runat="server" alt="" /><asp:LinkButton id="BirthdayTabLink" runat="server">年龄统计</asp:LinkButton><img id="IMG5" runat="server" alt="" />
<img id="IMG6" runat="server" alt="" /><asp:LinkButton id="WorkTimeTabLink" runat="server">工龄统计</asp:LinkButton><img id="IMG7" runat="server" alt="" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<uc1:SearchYx id="SearchYx1" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /><br>
<uc1:SeachSel id="SeachSel2" runat="server" /><br>
<uc1:SeachSel id="SeachSel3" runat="server" /><br>
<uc1:SeachSel id="SeachSel4" runat="server" /><br>
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xbm" HeaderText="性别" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="sxm" HeaderText="所属院系" />
<asp:BoundColumn DataField="sfzg" HeaderText="在职" />
<asp:BoundColumn DataField="dslbm" HeaderText="导师类别" />
</Columns>
</asp:DataGrid>
<table id="tblSum" runat="server"><tr><td>
按<asp:DropDownList id="drpGroup" runat="server">
<asp:ListItem Value="">不分组</asp:ListItem>
<asp:ListItem Value="yxsh">院系</asp:ListItem>
<asp:ListItem Value="dslbm">导师类别</asp:ListItem>
</asp:DropDownList>
<asp:Label id="lblSum" runat="server">统计项目:</asp:Label><asp:DropDownList id="drpSum" runat="server">
<asp:ListItem Value="">--请选择--</asp:ListItem>
<asp:ListItem Value="xb">性别</asp:ListItem>
<asp:ListItem Value="jszc">职称</asp:ListItem>
</asp:DropDownList><asp:RequiredFieldValidator id="reqSum" runat="server" ControlToValidate="drpSum" ErrorMessage="请选择统计项目" />
<asp:Label id="Label2" runat="server" /><br>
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
