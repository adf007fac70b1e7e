<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bsdssqblist" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>博导申请表列表</title><script type="text/javascript">function ItemNumKeyPress() { var k = event.keyCode; if ((k < 48 || k > 57) && k != 46) event.returnValue = false; }</script></head>
<body><form id="Form1" method="post" runat="server">
<b>博导申请表列表</b><br>
院系:<asp:DropDownList id="drpyx" runat="server" /> 姓名:<asp:TextBox id="txtxm" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">新增</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblnum" runat="server" /><br>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="代码" />
<asp:HyperLinkColumn DataTextField="xm" DataNavigateUrlField="userid" DataNavigateUrlFormatString="bsdssqb1.aspx?id={0}" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xw" HeaderText="最高学位" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form></body></html>
