<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentTestScoreList" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<html><head><title>同等学力人员统考成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /><br>
<uc1:SeachSel id="SeachSel2" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="tkwymc" HeaderText="外语语种" />
<asp:BoundColumn DataField="tkwycj" HeaderText="外语成绩" />
<asp:BoundColumn DataField="tkwyrq" HeaderText="外语考试时间" />
<asp:BoundColumn DataField="tkwyzh" HeaderText="外语合格证号" />
<asp:BoundColumn DataField="zhksmc" HeaderText="综合考试" />
<asp:BoundColumn DataField="zhksrq" HeaderText="综合考试时间" />
<asp:BoundColumn DataField="zhkscj" HeaderText="综合考试成绩" />
<asp:BoundColumn DataField="zhkshgzh" HeaderText="综合考试合格证号" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
