<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.pjjdxswh" %>
<html><head><title>绩点系数维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="Hyperlink1" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="成绩下限">
<ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "cjxx") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:TextBox id="txtcjxx1" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "cjxx") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtcjxx" runat="server" Width="60" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩上限">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "cjsx") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtcjsx1" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "cjsx") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtcjsx" runat="server" Width="60" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="绩点系数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jd") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtjd1" runat="server" Width="60" Text='<%# DataBinder.Eval(Container.DataItem, "jd") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtjd" runat="server" Width="60" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" OnClientClick="return confirm('确定要删除该记录吗?')">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
