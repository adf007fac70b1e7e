<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ssgl.dmwh_ssl" %>
<html><head><title>宿舍楼维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
编号或名称 <asp:TextBox id="txtsslbhmc" runat="server" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="宿舍楼编号">
<ItemTemplate><asp:Label id="lblsslbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sslbh") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsslbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sslbh") %>' /><asp:TextBox id="txtsslbh11" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "sslbh") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsslbh" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="宿舍楼名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sslmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsslmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sslmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsslmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地址">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ssldz") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtssldz1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ssldz") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtssldz" runat="server" /></FooterTemplate>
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
