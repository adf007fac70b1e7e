<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.jcshjt_ydxx" %>
<html><head><title>基础生活津贴异动信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="jcshjt.aspx">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="学号">
<ItemTemplate><asp:Label id="lblid1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "xh") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblxh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></EditItemTemplate>
<FooterTemplate><asp:Label id="lblxh2" runat="server" Text='<%# Request.QueryString["xh"] %>' /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="姓名">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xm") %></ItemTemplate>
<EditItemTemplate><%# DataBinder.Eval(Container.DataItem, "xm") %></EditItemTemplate>
<FooterTemplate><asp:Label id="lblxm2" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="停发时间">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "tfsj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txttfsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "tfsj") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txttfsj" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="停发原因">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "tfyy") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="drptfyy1" runat="server" /><asp:Label id="lbltfyydm" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "tfyydm") %>' /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drptfyy" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="恢复时间">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "hfsj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txthfsj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "hfsj") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txthfsj" runat="server" /></FooterTemplate>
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
