<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.SysMsg.CollegeMappingPage" %>
<html><head><title>院系上级设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xsbh" HeaderText="院系编号" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系名称" />
<asp:BoundColumn DataField="xwhbh" HeaderText="上级院系" />
<asp:TemplateColumn HeaderText="设为"><ItemTemplate><asp:DropDownList id="drpsjyx" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">保存</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
