<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.PublishListPage" %>
<html><head><title>发布信息维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
发布日期:<asp:TextBox id="txtFDate" runat="server" />至<asp:TextBox id="txtTDate" runat="server" />
<asp:DropDownList id="dropKeyword" runat="server"><asp:ListItem Value="1">标题</asp:ListItem><asp:ListItem Value="2">内容</asp:ListItem></asp:DropDownList><asp:TextBox id="txtKeyword" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:HyperLinkColumn DataTextField="bt" DataNavigateUrlField="id" DataNavigateUrlFormatString="fbrcxxedit.aspx?id={0}" HeaderText="标题" />
<asp:BoundColumn DataField="fbdw" HeaderText="发布单位" />
<asp:BoundColumn DataField="fbrq" HeaderText="发布日期" />
<asp:BoundColumn DataField="jzrq" HeaderText="截止日期" />
<asp:BoundColumn DataField="fj" HeaderText="附件" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
