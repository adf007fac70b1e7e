<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.ScoreQueryPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>学生成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br>
学号:<asp:TextBox id="xh" runat="server" Width="90" /> 姓名:<asp:TextBox id="xm" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="gghcj" HeaderText="公共课成绩" />
<asp:BoundColumn DataField="zxf" HeaderText="总学分" />
<asp:BoundColumn DataField="kcxf" HeaderText="已修学分" />
<asp:BoundColumn DataField="kcxf1" HeaderText="学位课学分" />
<asp:BoundColumn DataField="sj" HeaderText="实践" />
<asp:BoundColumn DataField="mx" HeaderText="明细" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
