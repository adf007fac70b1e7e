<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.ScoreQueryPage2" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<html><head><title>英语免修成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy1 id="SearchYxZy11" runat="server" /><br>
学号从:<asp:TextBox id="txtStartId" runat="server" Width="90" /> 到:<asp:TextBox id="txtexh" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="rxqsf" HeaderText="入学方式" />
<asp:BoundColumn DataField="termName" HeaderText="考期" />
<asp:BoundColumn DataField="cxcj" HeaderText="成绩" />
<asp:BoundColumn DataField="cs" HeaderText="次数" />
<asp:BoundColumn DataField="xncj" HeaderText="校内成绩" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
