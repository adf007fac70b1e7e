<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DegreeEnglish.QuestionTypeSettingsPage" %>
<html><head><title>题型设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
题型编号或名称 <asp:TextBox id="SearchTextBox" runat="server" /> <input type="image" id="Image2" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="题型编号">
<ItemTemplate><asp:Label id="lbltxbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "txbh") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lbltxt" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "txbh") %>' /><asp:TextBox id="txttxbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "txbh") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txttxbh" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="题型名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "txmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txttxmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "txmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txttxmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="开始题号">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ksth") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtksth1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ksth") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtksth" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="结束题号">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jsth") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtjsth1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jsth") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtjsth" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="题数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ts") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtts1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ts") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtts" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="总分数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "zfs") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtzfs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "zfs") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtzfs" runat="server" /></FooterTemplate>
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
