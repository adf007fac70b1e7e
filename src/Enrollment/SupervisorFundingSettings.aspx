<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.SupervisorFundingSettings" %>
<html><head><title>导师经费标准设置</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师经费标准设置</b> <asp:Label id="lblNum" runat="server" /><br>
一级学科:<asp:DropDownList id="DisciplineDropDown" runat="server" AutoPostBack="True" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yjxkdm" HeaderText="一级学科" />
<asp:BoundColumn DataField="pylb" HeaderText="培养类别(2 硕士, 9 博士)" />
<asp:TemplateColumn HeaderText="计划内经费标准"><ItemTemplate><asp:TextBox id="jfbz" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "jfbz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="计划外经费标准"><ItemTemplate><asp:TextBox id="jfbzw" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "jfbzw") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="强军计划经费标准"><ItemTemplate><asp:TextBox id="qjjfbz" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "qjjfbz") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
