<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjcx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学历生成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生分类:<asp:DropDownList id="drpxsfl" runat="server"><asp:ListItem Value="10">硕士</asp:ListItem><asp:ListItem Value="11">博士</asp:ListItem></asp:DropDownList>
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> 年级:<asp:DropDownList id="dronj" runat="server" /><br>
学号从:<asp:TextBox id="txtbxh" runat="server" Width="90" /> 到:<asp:TextBox id="txtexh" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" SortExpression="nj" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="zxf" HeaderText="总学分" SortExpression="zxf" />
<asp:ButtonColumn Text="明细" CommandName="Update" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
