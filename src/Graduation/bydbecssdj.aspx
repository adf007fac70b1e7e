<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.bydbecssdj" %>
<html><head><title>论文二次送审登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="txtxh" runat="server" /> <input id="Image2" type="image" alt="查询" runat="server" />
<asp:Label id="lblMessage" runat="server" ForeColor="Red" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="wslwbh" HeaderText="送审论文编号" />
<asp:TemplateColumn HeaderText="二次送审"><ItemTemplate><asp:LinkButton id="lnkDj" runat="server" CommandName="Update">登记</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
