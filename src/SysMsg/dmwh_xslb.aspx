<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.dmwh_xslb" %>
<html><head><title>学生类别代码维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="50" ShowFooter="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="类别编码">
<ItemTemplate><asp:Label id="lbldm" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xslbm") %>' /></ItemTemplate>
<EditItemTemplate><asp:Label id="lbldm1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xslbm") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtdm" runat="server" Columns="6" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类别名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xslb") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtmc1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xslb") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtmc" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学位类型">
<ItemTemplate><%# ReturnXWLX(DataBinder.Eval(Container.DataItem, "xwlx").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxwlx1" runat="server" style="display:none" Text='<%# ReturnXWLX(DataBinder.Eval(Container.DataItem, "xwlx").ToString()) %>' /><asp:DropDownList id="droxwlx1" runat="server" /></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="droxwlx" runat="server" /></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="毕业">
<ItemTemplate><%# ReturnBY(DataBinder.Eval(Container.DataItem, "by").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblby1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "by") %>' /><asp:RadioButtonList id="rdoby1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></EditItemTemplate>
<FooterTemplate><asp:RadioButtonList id="rdoby" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学生分类">
<ItemTemplate><%# ReturnXSLX(DataBinder.Eval(Container.DataItem, "xsfl").ToString()) %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblxslx1" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "xsfl") %>' /><asp:DropDownList id="droxslx1" runat="server"><asp:ListItem Value="10">学历硕士</asp:ListItem><asp:ListItem Value="11">学历博士</asp:ListItem><asp:ListItem Value="12">硕博连读(硕)</asp:ListItem><asp:ListItem Value="13">硕博连读(博)</asp:ListItem><asp:ListItem Value="20">专业学位生</asp:ListItem><asp:ListItem Value="30">同等学力硕士</asp:ListItem><asp:ListItem Value="31">同等学力博士</asp:ListItem><asp:ListItem Value="40">旁听生</asp:ListItem><asp:ListItem Value="50">进修生</asp:ListItem><asp:ListItem Value="60">其它</asp:ListItem></asp:DropDownList></EditItemTemplate>
<FooterTemplate><asp:DropDownList id="droxslx" runat="server"><asp:ListItem Value="10">学历硕士</asp:ListItem><asp:ListItem Value="11">学历博士</asp:ListItem><asp:ListItem Value="12">硕博连读(硕)</asp:ListItem><asp:ListItem Value="13">硕博连读(博)</asp:ListItem><asp:ListItem Value="20">专业学位生</asp:ListItem><asp:ListItem Value="30">同等学力硕士</asp:ListItem><asp:ListItem Value="31">同等学力博士</asp:ListItem><asp:ListItem Value="40">旁听生</asp:ListItem><asp:ListItem Value="50">进修生</asp:ListItem><asp:ListItem Value="60">其它</asp:ListItem></asp:DropDownList></FooterTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="毕业证号前缀">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "byzh") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtbyzh1" runat="server" Columns="8" Text='<%# DataBinder.Eval(Container.DataItem, "byzh") %>' /></EditItemTemplate>
<FooterTemplate><asp:TextBox id="txtbyzh" runat="server" Columns="8" /></FooterTemplate>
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
