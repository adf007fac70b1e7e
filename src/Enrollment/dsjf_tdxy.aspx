<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dsjf_tdxy" %>
<html><head><title>研究生科研业务费</title></head>
<body><form id="Form1" method="post" runat="server">
<b>研究生科研业务费</b><br>
年级:<asp:DropDownList id="drpnj" runat="server" /> 院系:<asp:DropDownList id="drpyx" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="ds" HeaderText="导师" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="lb" HeaderText="类别" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xkmc" HeaderText="一级学科" />
<asp:BoundColumn DataField="jf" HeaderText="经费" />
<asp:BoundColumn DataField="qs" HeaderText="导师签收" />
<asp:BoundColumn DataField="hs" Visible="False" />
</Columns>
</asp:DataGrid>
</form></body></html>
