<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bsdssqbhz_yx" %>
<html><head><title>博士生指导教师申请汇总(分委员会)</title></head>
<body><form id="Form1" method="post" runat="server">
<b>博士生指导教师申请汇总(分委员会)</b> <asp:Label id="lblNum" runat="server" /><br>
申请年度:<asp:DropDownList id="drpnd" runat="server" /> 至 <asp:DropDownList id="drpnd1" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="1000">
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="userid" HeaderText="代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="zhxl" HeaderText="最后学历" />
<asp:BoundColumn DataField="zyyjfx" HeaderText="主要研究方向" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
</Columns>
</asp:DataGrid>
</form></body></html>
