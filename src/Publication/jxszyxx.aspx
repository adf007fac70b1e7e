<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.jxszyxx" %>
<html><head><title>进修生专业信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 教委专业代码:<asp:TextBox id="txtjwzydm" runat="server" /><asp:TextBox id="txtjwzydm11" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="专业代码">
<ItemTemplate><asp:Label id="lblzydm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zydm") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtzydm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zydm") %>' /><asp:Label id="lblzydm1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "zydm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtzydm" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="专业名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zymc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtzymc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zymc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtzymc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="教委专业代码">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jwzydm") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtjwzydm11" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jwzydm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtjwzydm1" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学位课学分">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwxf") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtxwxf1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xwxf") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtxwxf" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="总学分">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zxf") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtzxf1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zxf") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtzxf" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学制">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtxz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtxz" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbz" runat="server" /></FooterTemplate>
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
