<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.py_ywfbzwh" %>
<html>
<head><title>培养业务费标准维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="mldm" HeaderText="门类代码" />
<asp:BoundColumn DataField="mlmc" HeaderText="门类名称" />
<asp:TemplateColumn HeaderText="导师业务费标准"><ItemTemplate><asp:TextBox id="txtywf" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "ywfbz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学位点标准"><ItemTemplate><asp:TextBox id="txtxwd" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xwdbz") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
