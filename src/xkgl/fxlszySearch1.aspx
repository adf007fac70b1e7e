<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xkgl.fxlszySearch1" %>
<html><head><title>专业学位专业</title></head>
<body>
<form id="Form1" method="post" runat="server">
类别 <asp:DropDownList id="drplylb" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="xwzydm">
<Columns>
<asp:BoundColumn DataField="xwzydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="xwzymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="jc" HeaderText="简称" />
<asp:BoundColumn DataField="ywmc" HeaderText="英文名称" />
<asp:BoundColumn DataField="lbmc" HeaderText="类别" />
<asp:BoundColumn DataField="zxf" HeaderText="总学分" />
<asp:BoundColumn DataField="xwxf" HeaderText="学位课学分" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
