<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.jfcx_talraro" %>
<html><head><title>导师经费查询</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师经费查询</b><br>
院系:<asp:DropDownList id="drpyx" runat="server" /> 年度:<asp:TextBox id="txtnd" runat="server" Columns="6" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="ds" HeaderText="导师" />
<asp:BoundColumn DataField="lb" HeaderText="类别" />
<asp:BoundColumn DataField="ynjrs" HeaderText="一年级人数" />
<asp:BoundColumn DataField="enjrs" HeaderText="二年级人数" />
<asp:BoundColumn DataField="snjrs" HeaderText="三年级人数" />
<asp:BoundColumn DataField="jf" HeaderText="经费" />
<asp:BoundColumn DataField="hj" HeaderText="导师合计" />
<asp:BoundColumn DataField="sm" HeaderText="说明" />
<asp:BoundColumn DataField="hs" Visible="False" />
</Columns>
</asp:DataGrid>
</form></body></html>
