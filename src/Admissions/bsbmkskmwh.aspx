<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.bsbmkskmwh" %>
<html><head><title>博士报名考试科目维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>博士报名考试科目维护</h3>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True" AllowPaging="True" PageSize="20">
<Columns>
<asp:TemplateColumn HeaderText="科目代码">
<ItemTemplate><asp:Label id="lblkmdm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kmdm") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtkmdm11" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "kmdm") %>' /><asp:TextBox id="txtkmdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kmdm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtkmdm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="科目名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kmmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtkm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kmmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtkm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修改">
<ItemTemplate><asp:LinkButton id="cmdEdit" runat="server" CommandName="Edit" CausesValidation="False">修改</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="cmdUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="cmdCancel" runat="server" CommandName="Cancel" CausesValidation="False">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="cmdAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除">
<ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
