<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.TjBbInfo.StudentAgeStats" %>
<html><head><title>在校学生年龄情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xslb" HeaderText="学生类别" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
<asp:BoundColumn DataField="nl1" HeaderText="25岁以下" />
<asp:BoundColumn DataField="nl2" HeaderText="25至29岁" />
<asp:BoundColumn DataField="nl3" HeaderText="30至34岁" />
<asp:BoundColumn DataField="nl4" HeaderText="35至39岁" />
<asp:BoundColumn DataField="nl5" HeaderText="40岁以上" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
