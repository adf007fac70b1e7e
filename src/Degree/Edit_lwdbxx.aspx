<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.Edit_lwdbxx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>答辩申请信息维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
学号:<asp:TextBox id="StudentIdBox" runat="server" />
答辩日期:<asp:TextBox id="DefenseDateFromBox" runat="server" />至<asp:TextBox id="DefenseDateToBox" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True" PageSize="15"><PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="dbdd" HeaderText="答辩地点" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
