<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.dclblist" %>
<html><head><title>调查类别</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>调查类别</h3>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server" Visible="False">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True" PageSize="20">
<Columns>
<asp:TemplateColumn HeaderText="编号">
<ItemTemplate><asp:Label id="lbllbbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dclbid") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lbllbbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dclbid") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类别名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "dclbmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtlbmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dclbmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtlbmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修改">
<ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Edit" CausesValidation="False">修改</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="cmdUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="cmdCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="cmdNew" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除">
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
