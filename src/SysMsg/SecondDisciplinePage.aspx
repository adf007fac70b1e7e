<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.SecondDisciplinePage" %>
<html><head><title>二级学科代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
一级学科:<asp:DropDownList id="DisciplineList" runat="server" /> <input id="Image2" type="image" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="二级学科代码">
<ItemTemplate><asp:Label id="lbldm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "JWZYDM") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtdm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "JWZYDM") %>' /><asp:TextBox id="txtdm11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "JWZYDM") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="二级学科名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "JWZYMC") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "JWZYMC") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "BZ") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "BZ") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学科建设性质">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xkjsxz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtxkjsxz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xkjsxz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtxkjsxz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
