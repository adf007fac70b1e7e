<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_xq" %>
<html><head><title>学期维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="学期代码">
<ItemTemplate><asp:Label id="lbldm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "termCode") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lbldm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "termCode") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学期名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "termName") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "termName") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtmc" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学年">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "year") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtyear1" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "year") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtyear" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "term1") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblXQ1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "term") %>' /><asp:DropDownList id="droXQ1" runat="server"><asp:ListItem Value="1">上半学期</asp:ListItem><asp:ListItem Value="2">下半学期</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="droXQ" runat="server"><asp:ListItem Value="1">上半学期</asp:ListItem><asp:ListItem Value="2">下半学期</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="春秋">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xqjj1") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxxxq1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "xqjj") %>' /><asp:DropDownList id="drpxxxq1" runat="server"><asp:ListItem Value="0">春学期</asp:ListItem><asp:ListItem Value="1">秋学期</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="drpxxxq" runat="server"><asp:ListItem Value="0">春学期</asp:ListItem><asp:ListItem Value="1">秋学期</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="周数">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "weeks") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtweeks1" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "weeks") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtweeks" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选课开始">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "beginTime1") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbeginTime11" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "beginTime1") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbeginTime1" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="选课结束">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "endTime1") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtendTime11" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "endTime1") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtendTime1" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="补退选开始">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "beginTime2") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbeginTime22" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "beginTime2") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbeginTime2" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="补退选结束">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "endTime2") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtendTime22" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "endTime2") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtendTime2" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="开学日期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "BeginDate") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtBeginDate1" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "BeginDate") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtBeginDate" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="结束日期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "EndDate") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtendDate1" runat="server" Columns="10" Text='<%# DataBinder.Eval(Container.DataItem, "EndDate") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtendDate" runat="server" Columns="10" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn>
<ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Edit">编辑</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbz1" runat="server" style="display:none" /><asp:LinkButton id="btnUpdate" runat="server" CommandName="Update">保存</asp:LinkButton> <asp:LinkButton id="btnCancel" runat="server" CommandName="Cancel">取消</asp:LinkButton></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbz" runat="server" style="display:none" /><asp:LinkButton id="btnAdd" runat="server" CommandName="Update">添加</asp:LinkButton></FooterTemplate>
</asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
