<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.ActivityContentReview" %>
<html>
<head><title>学术活动内容审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
	<Columns>
		<asp:BoundColumn DataField="xh" HeaderText="学号" />
		<asp:BoundColumn DataField="xm" HeaderText="姓名" />
		<asp:BoundColumn DataField="sj" HeaderText="时间" />
		<asp:BoundColumn DataField="xshdnr" HeaderText="活动内容" />
		<asp:BoundColumn DataField="cjry" HeaderText="参加人员" />
		<asp:BoundColumn DataField="xshdlx" HeaderText="活动类型" />
		<asp:BoundColumn DataField="zjr" HeaderText="主讲人" />
		<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Audit">审核通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
	</Columns>
</asp:DataGrid>
<asp:LinkButton id="LinkButton2" runat="server">返回</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">退出</asp:HyperLink>
</form>
</body>
</html>
