<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xkgl.ejxkSearch" %>
<html><head><title>二级学科</title></head>
<body>
<form id="Form1" method="post" runat="server">
门类 <asp:DropDownList id="droMl" runat="server" AutoPostBack="True" /> <asp:Label id="lblmc" runat="server" Visible="False">一级学科</asp:Label> <asp:DropDownList id="droyjxk" runat="server" Visible="False" /> <input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="jwzydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="jwzymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="xkjsxz" HeaderText="学科建设性质" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
