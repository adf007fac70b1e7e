<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.zykfsz" %>
<html><head><title>语种开放设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>语种开放设置</h3>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="代码"><ItemTemplate><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="gnmc" HeaderText="语种" />
<asp:TemplateColumn HeaderText="状态"><ItemTemplate><asp:Label id="lblzt" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "zt") %>' /><asp:RadioButtonList id="rdozt" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
