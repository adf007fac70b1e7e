<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.UnitDisciplinePage" %>
<html><head><title>单位博士点学科代码</title></head>
<body>
<form id="Form1" method="post" runat="server">
单位代码:<asp:Label id="UnitCodeLabel" runat="server" /> 单位名称:<asp:Label id="UnitNameLabel" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="学科代码">
<ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblgxdwdm" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "gxdwdm") %>' /><%# DataBinder.Eval(Container.DataItem, "bsdxkdm") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblgxdwdm" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "gxdwdm") %>' /><asp:TextBox id="txtxkdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bsdxkdm") %>' /></EditItemTemplate>
<FooterTemplate><asp:Label id="lblid" runat="server" Visible="False" /><asp:Label id="lblgxdwdm" runat="server" Visible="False" /><asp:TextBox id="txtxkdm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="lnkEdit" runat="server" CommandName="Edit">修改</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="lnkUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="lnkCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="lnkAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
