<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info9" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<html><head><title>学生贷款及缴费</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<asp:Panel id="pan" runat="server">
<h4>缴费</h4>
<asp:DataGrid id="dgjfxx" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="jfrq" HeaderText="缴费日期" />
<asp:BoundColumn DataField="jfje" HeaderText="金额" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</asp:Panel>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="DKJE" HeaderText="贷款金额" />
<asp:BoundColumn DataField="DKKSRQ" HeaderText="开始日期" />
<asp:BoundColumn DataField="DKJZRQ" HeaderText="截止日期" />
<asp:BoundColumn DataField="DKLX" HeaderText="贷款类型" />
<asp:BoundColumn DataField="DKYY" HeaderText="贷款原因" />
<asp:BoundColumn DataField="BZ" HeaderText="备注" />
</Columns>
</asp:DataGrid>
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
