<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.CollegeAwardPage" %>
<html><head><title>专项奖学金院系分配</title></head>
<body>
<form id="Form1" method="post" runat="server">
奖学金项目:<asp:DropDownList id="TypeSelector" runat="server" /> 分配年度:<asp:TextBox id="YearInput" runat="server" /> <asp:LinkButton id="add" runat="server">查询</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br /><asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="年度">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "nd") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblid1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><%# DataBinder.Eval(Container.DataItem, "nd") %></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="院系">
<ItemTemplate><asp:Label id="lblyxsh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "yxmc") %>' /></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="droyxsh1" runat="server" /><asp:Label id="lblyxsh" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "yxmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="droyxsh" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="硕士人数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ssrs") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtssrs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ssrs") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtssrs" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="博士人数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "bsrs") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbsrs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bsrs") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbsrs" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="硕博人数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "sbrs") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtsbrs1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "sbrs") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtsbrs" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="ssed" HeaderText="硕士额度" ReadOnly="True" />
<asp:BoundColumn DataField="bsed" HeaderText="博士额度" ReadOnly="True" />
<asp:BoundColumn DataField="sbed" HeaderText="硕博额度" ReadOnly="True" />
<asp:BoundColumn DataField="yxzed" HeaderText="院系总额度" ReadOnly="True" />
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
