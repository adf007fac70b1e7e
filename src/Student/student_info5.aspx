<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info5" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<html><head><title>学生奖惩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<h4>奖励</h4>
<asp:DataGrid id="dgJL" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="fpnd" HeaderText="年度" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="lbmc" HeaderText="奖学金类别" />
<asp:BoundColumn DataField="jxjje" HeaderText="金额" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<h4>处分</h4>
<asp:DataGrid id="dgCF" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="cf" HeaderText="处分" />
<asp:BoundColumn DataField="cfyy" HeaderText="处分原因" />
<asp:BoundColumn DataField="cfwh" HeaderText="处分文号" />
<asp:BoundColumn DataField="cfrq" HeaderText="处分日期" />
<asp:BoundColumn DataField="cxrq" HeaderText="撤销日期" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
