<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.xkgl.xlszySearch" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>学历硕士专业</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <asp:DropDownList id="droMl" runat="server" Visible="False" /> <asp:Label id="lblmc" runat="server" Visible="False" /> <asp:DropDownList id="droyjxk" runat="server" Visible="False" /> <input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="ejxk" HeaderText="二级学科" />
<asp:BoundColumn DataField="yjxk" HeaderText="一级学科" />
<asp:BoundColumn DataField="mlmc" HeaderText="门类" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
