<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.jsrws" %>
<html>
<head><title>教师任务书</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="dlistxq" runat="server" /> 院系:<asp:DropDownList id="drpyx" runat="server" />
编号或姓名:<asp:TextBox id="txtSearch" runat="server" />
<asp:ImageButton id="BtnCancel" runat="server" AlternateText="查询" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
	<Columns>
		<asp:BoundColumn DataField="jsbh" HeaderText="教师编号" />
		<asp:BoundColumn DataField="jsxm" HeaderText="姓名" />
		<asp:BoundColumn DataField="xbm" HeaderText="性别" />
		<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
		<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
		<asp:BoundColumn DataField="gbzw" HeaderText="职务" />
		<asp:BoundColumn DataField="zyjszw" HeaderText="职称" />
		<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
	</Columns>
</asp:DataGrid>
</form>
</body>
</html>
