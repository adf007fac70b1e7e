<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.dssdxsSearch" %>
<html>
<head><title>导师所带学生信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButtonList id="StatusRadioList" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
	<asp:ListItem Value="0" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">在读</asp:ListItem><asp:ListItem Value="2">毕业</asp:ListItem>
</asp:RadioButtonList>
<asp:DropDownList id="DropDownDepartment" runat="server" Visible="False" /> <asp:DropDownList id="drods" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" visible="false" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
	<Columns>
		<asp:BoundColumn DataField="xh" HeaderText="学号" />
		<asp:BoundColumn DataField="xm" HeaderText="姓名" />
		<asp:BoundColumn DataField="zy" HeaderText="专业" />
		<asp:BoundColumn DataField="byzh" HeaderText="毕业证号" />
		<asp:BoundColumn DataField="xwzh" HeaderText="学位证号" />
		<asp:BoundColumn DataField="fpdw" HeaderText="分配单位" />
		<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
	</Columns>
</asp:DataGrid>
</form>
</body>
</html>
