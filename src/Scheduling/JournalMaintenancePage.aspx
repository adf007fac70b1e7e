<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.JournalMaintenancePage" %>
<html>
<head><title>期刊库维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
期刊类别 <asp:DropDownList id="JournalCategoryList" runat="server" />
期刊名称 <asp:TextBox id="JournalNameBox" runat="server" />
主办单位 <asp:TextBox id="SponsorBox" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">增加</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="qkdm" AllowPaging="True" PageSize="20">
	<Columns>
		<asp:BoundColumn DataField="qkdm" HeaderText="期刊号" />
		<asp:BoundColumn DataField="qkmc" HeaderText="期刊名称" />
		<asp:BoundColumn DataField="dmmc" HeaderText="期刊类别" />
		<asp:BoundColumn DataField="zbdw" HeaderText="主办单位" />
		<asp:BoundColumn DataField="dz" HeaderText="地址" />
		<asp:BoundColumn DataField="email" HeaderText="Email" />
		<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="qkdm" DataNavigateUrlFormatString="JournalEditPage.aspx?qkdm={0}" />
		<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
	</Columns>
	<PagerStyle Mode="NumericPages" />
</asp:DataGrid>
</form>
</body>
</html>
