<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bssqwsmdPrint1" %>
<html><head><title>博导申请外审名单</title></head>
<body><form id="Form1" method="post" runat="server">
<h3>博士生指导教师申请外审名单</h3>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="userid" HeaderText="代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:TemplateColumn HeaderText="外审单位一"><ItemTemplate><asp:Label id="lblwsdw1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外审单位二"><ItemTemplate><asp:Label id="lblwsdw2" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外审单位三"><ItemTemplate><asp:Label id="lblwsdw3" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
