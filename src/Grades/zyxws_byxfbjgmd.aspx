<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.zyxws_byxfbjgmd" %>
<%@ Register TagPrefix="uc1" TagName="SearchZyxwsXslb" Src="../SearchZyxwsXslb.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>毕业学分不合格名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchZyxwsXslb id="SearchZyxwsXslb1" runat="server" />
年级:<asp:DropDownList id="drpnj" runat="server" AutoPostBack="True" /> 班级:<asp:DropDownList id="drpbj" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="zxf" HeaderText="应修总学分" />
<asp:BoundColumn DataField="yxzxf" HeaderText="已修总学分" />
<asp:BoundColumn DataField="qxf" HeaderText="缺学分" SortExpression="qxf" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
