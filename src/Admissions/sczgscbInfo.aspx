<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.sczgscbInfo" %>
<html><head><title>资格审查表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>资格审查表</h3>
<asp:LinkButton id="btnBruch" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="btnAdd" runat="server">上传</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="ID" PageSize="20">
<Columns>
<asp:HyperLinkColumn DataTextField="MC" HeaderText="名称" DataNavigateUrlField="LJ" DataNavigateUrlFormatString="uploadfiles/{0}" Target="_blank" />
<asp:BoundColumn DataField="SJ" HeaderText="上传时间" />
<asp:BoundColumn DataField="BZ" HeaderText="备注" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
