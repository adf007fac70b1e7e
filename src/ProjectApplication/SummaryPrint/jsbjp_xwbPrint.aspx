<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.jsbjp_xwbPrint" %>
<html><head><title>硕导申请专家表决汇总</title><script type="text/javascript">function ItemNumKeyPress(){ if (event.keyCode<48 || event.keyCode>57) event.returnValue=false; }</script></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnd" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="用户代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="bjty" HeaderText="同意" /><asp:BoundColumn DataField="bjbty" HeaderText="不同意" /><asp:BoundColumn DataField="bjqq" HeaderText="弃权" /><asp:BoundColumn DataField="bjrs" HeaderText="人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
