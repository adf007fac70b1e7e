<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.ssdssqbhz_yx" %>
<html><head><title>院系硕士生指导教师申请材料汇总</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnd" runat="server" />至<asp:DropDownList id="drpnd1" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="zhxl" HeaderText="最后学历" />
<asp:BoundColumn DataField="zyyjfx" HeaderText="主要研究方向" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
