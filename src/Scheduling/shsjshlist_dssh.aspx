<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.shsjshlist_dssh" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>社会实践导师审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号 从 <asp:TextBox id="txtbxh" runat="server" /> 到 <asp:TextBox id="txtexh" runat="server" />
<asp:RadioButton id="rdows" runat="server" GroupName="sh" Text="未审" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoys" runat="server" GroupName="sh" Text="已审" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<uc1:SearchNj id="SearchNj1" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10">
	<PagerStyle Visible="False" />
	<Columns>
		<asp:BoundColumn DataField="xh" HeaderText="学号" />
		<asp:BoundColumn DataField="xm" HeaderText="姓名" />
		<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
		<asp:BoundColumn DataField="sjxs" HeaderText="实践形式" />
		<asp:BoundColumn DataField="shzt" HeaderText="审核状态" />
		<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkSh" runat="server" CommandName="Update">审核</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
		<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="lnkXg" runat="server" CommandName="Delete">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
	</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
