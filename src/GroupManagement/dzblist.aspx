<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.GroupManagement.dzblist" %>
<html><head><title>党支部维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblRightID" runat="server" Visible="False" />
支部代码 <asp:TextBox id="txtdzbbh" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="zbdm">
<Columns>
<asp:HyperLinkColumn HeaderText="支部代码" DataTextField="zbdm" DataNavigateUrlField="zbdm" DataNavigateUrlFormatString="dzbadd.aspx?id={0}&amp;Action=edit" />
<asp:BoundColumn DataField="zbmc" HeaderText="支部名称" />
<asp:BoundColumn DataField="zbsj" HeaderText="支部书记" />
<asp:BoundColumn DataField="sshy" HeaderText="所属行业" />
<asp:BoundColumn DataField="dwsx" HeaderText="单位属性" />
<asp:BoundColumn DataField="zyfl" HeaderText="专业分类" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
