<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.tabtermjr" %>
<html>
<head><title>学期节假日设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpxq" runat="server" />
<asp:DropDownList id="droMl" runat="server" Visible="False" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True" AllowPaging="True" PageSize="20">
<Columns>
<asp:TemplateColumn HeaderText="节假日">
<ItemTemplate><asp:Label id="lblrq" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "rq") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtrq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "rq") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtrq" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
