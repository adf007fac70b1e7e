<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bdsq_hzbjp_zj" %>
<html><head><title>博导申请专家组表决汇总表</title></head>
<body><form id="Form1" method="post" runat="server">
<b>博导申请专家组表决汇总表</b> <asp:Label id="lblNum" runat="server" /><br>
申请年度:<asp:DropDownList id="drpnd" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid" AllowPaging="True" PageSize="1000">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="zjzbjty" HeaderText="同意" />
<asp:BoundColumn DataField="zjzbjbty" HeaderText="不同意" />
<asp:BoundColumn DataField="zjzbjqq" HeaderText="弃权" />
</Columns>
</asp:DataGrid>
</form></body></html>
