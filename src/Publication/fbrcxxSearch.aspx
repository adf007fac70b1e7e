<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.fbrcxxSearch" %>
<html><head><title>发布信息查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
发布日期:<asp:TextBox id="txtFDate" runat="server" />至<asp:TextBox id="txtTDate" runat="server" />
<asp:DropDownList id="dropKeyword" runat="server"><asp:ListItem Value="1">标题</asp:ListItem><asp:ListItem Value="2">内容</asp:ListItem></asp:DropDownList><asp:TextBox id="txtKeyword" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="ID">
<Columns>
<asp:BoundColumn DataField="BT" HeaderText="标题" />
<asp:BoundColumn DataField="lxmc" HeaderText="类别" />
<asp:BoundColumn DataField="FBDW" HeaderText="发布单位" />
<asp:BoundColumn DataField="fbrq" HeaderText="发布日期" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
