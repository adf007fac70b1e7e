<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.GradeRecordList" %>
<html>
<head><title>学术活动记录</title></head>
<body>
<form id="Form1" method="post" runat="server">
学术活动记录 <asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">返回</asp:LinkButton>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
	<Columns>
		<asp:BoundColumn DataField="sj" HeaderText="时间" />
		<asp:BoundColumn DataField="xshdnr" HeaderText="活动内容" />
		<asp:BoundColumn DataField="cjry" HeaderText="参加人员" />
		<asp:BoundColumn DataField="xshdlx" HeaderText="活动类型" />
		<asp:BoundColumn DataField="zjr" HeaderText="主讲人" />
		<asp:BoundColumn DataField="bz" HeaderText="备注" />
	</Columns>
</asp:DataGrid>
</form>
</body>
</html>
