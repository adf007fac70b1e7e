<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.PracticeGradingAudit" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>教学实践导师审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchNj id="SearchNj1" runat="server" />
学号 从 <asp:TextBox id="txtbxh" runat="server" /> 到 <asp:TextBox id="txtexh" runat="server" />
<asp:RadioButton id="rdows" runat="server" GroupName="sh" Text="未审" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoys" runat="server" GroupName="sh" Text="已审" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True">
	<PagerStyle Visible="False" />
	<Columns>
		<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
		<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
		<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
		<asp:BoundColumn DataField="sjxs" HeaderText="实践形式" />
		<asp:BoundColumn DataField="shzt" HeaderText="审核状态" />
		<asp:ButtonColumn Text="审核" CommandName="Update" />
		<asp:ButtonColumn Text="修改" CommandName="Delete" />
	</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
