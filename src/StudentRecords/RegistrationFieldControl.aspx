<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.RegistrationFieldControl" %>
<html><head><title>信息录入字段控制</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="序号"><ItemTemplate><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zdmc" HeaderText="字段" />
<asp:TemplateColumn HeaderText="是否允许录入"><ItemTemplate><asp:Label id="lblzt" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sfyx") %>' /><asp:RadioButtonList id="rdozt" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="是否必填"><ItemTemplate><asp:Label id="lblzt1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "sfbt") %>' /><asp:RadioButtonList id="rdozt1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
