<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.CampusUnitListPage" %>
<html><head><title>答辩委员会列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
所属院系:<asp:DropDownList id="dlistDept" runat="server" /> 编号:<asp:TextBox id="IdSearchBox" runat="server" />
<asp:LinkButton id="LinkButton1" runat="server">查询</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="bh">
<Columns>
<asp:HyperLinkColumn DataTextField="bh" DataNavigateUrlField="bh" DataNavigateUrlFormatString="DefenseCommitteePage.aspx?id={0}" HeaderText="编号" />
<asp:BoundColumn DataField="mc" HeaderText="名称" />
<asp:TemplateColumn HeaderText="所属院系"><ItemTemplate><%# BindYX(DataBinder.Eval(Container.DataItem, "ssyx").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Delete" OnClientClick="return confirm('确定要删除该答辩委员会吗?')">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
