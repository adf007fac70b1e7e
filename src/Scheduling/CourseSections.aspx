<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.CourseSections" %>
<html>
<head><title>课程节次</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True" AllowPaging="True" PageSize="20">
	<Columns>
		<asp:TemplateColumn HeaderText="编号">
			<ItemTemplate><asp:Label id="lblid" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /></ItemTemplate>
			<EditItemTemplate><asp:Label id="lblid1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /></EditItemTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="名称">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "mc") %>' /></EditItemTemplate>
			<FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="序号">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sortid") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox id="txtxh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sortid") %>' /></EditItemTemplate>
			<FooterTemplate><asp:TextBox id="txtxh" runat="server" /></FooterTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="时间标志">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sjbz") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox id="txtsjbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sjbz") %>' /></EditItemTemplate>
			<FooterTemplate><asp:TextBox id="txtsjbz" runat="server" /></FooterTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="开始时间">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "btime") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox id="txtbtime1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "btime") %>' /></EditItemTemplate>
			<FooterTemplate><asp:TextBox id="txtbtime" runat="server" /></FooterTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn HeaderText="结束时间">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "etime") %></ItemTemplate>
			<EditItemTemplate><asp:TextBox id="txtetime1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "etime") %>' /></EditItemTemplate>
			<FooterTemplate><asp:TextBox id="txtetime" runat="server" /></FooterTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn>
			<ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Edit">修改</asp:LinkButton></ItemTemplate>
			<EditItemTemplate><asp:LinkButton id="cmdSave" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="cmdCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
			<FooterTemplate><asp:LinkButton id="cmdNew" runat="server" CommandName="Update">增加</asp:LinkButton></FooterTemplate>
		</asp:TemplateColumn>
		<asp:TemplateColumn>
			<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
		</asp:TemplateColumn>
	</Columns>
	<PagerStyle Mode="NumericPages" />
</asp:DataGrid>
</form>
</body>
</html>
