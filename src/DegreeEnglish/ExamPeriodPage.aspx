<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DegreeEnglish.ExamPeriodPage" %>
<html><head><title>考期维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
考期编号或名称 <asp:TextBox id="txtkqbhmc" runat="server" /> <input type="image" id="Image2" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" ShowFooter="True">
<Columns>
<asp:TemplateColumn HeaderText="考期编号">
<ItemTemplate><asp:Label id="lblkqbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kqbh") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lbltxt" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "kqbh") %>' /><asp:TextBox id="txtkqbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kqbh") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtkqbh" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="考期名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kqmc") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtkqmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kqmc") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtkqmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="年份">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "tknf") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txttknf1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "tknf") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txttknf" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="开始报考日期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ksbkrq") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtksbkrq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ksbkrq") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtksbkrq" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="结束报考日期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "jsbkrq") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtjsbkrq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "jsbkrq") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtjsbkrq" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="考试日期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "ksrq") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtksrq1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ksrq") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtksrq" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="考试时间">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kssj") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtkssj1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kssj") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtkssj" runat="server" /></FooterTemplate>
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
