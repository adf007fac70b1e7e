<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.zyxws_cjcx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>专业学位生成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br>
学号从:<asp:TextBox id="txtbxh" runat="server" Width="90" /> 到:<asp:TextBox id="txtexh" runat="server" Width="90" />
<asp:TextBox id="xh" runat="server" Visible="False" /> <asp:TextBox id="xm" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" AllowSorting="True">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="nj" HeaderText="年级" SortExpression="nj" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="xwkxf" HeaderText="学位课学分" SortExpression="xwkxf" />
<asp:BoundColumn DataField="zxf" HeaderText="总学分" SortExpression="zxf" />
<asp:BoundColumn DataField="pjcj" HeaderText="平均成绩" SortExpression="pjcj" />
<asp:ButtonColumn Text="明细" CommandName="Update" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
