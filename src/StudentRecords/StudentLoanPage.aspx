<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentLoanPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>助学贷款学生</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" />
学号:<asp:TextBox id="StudentIdStart" runat="server" Width="90" />到<asp:TextBox id="txtexh" runat="server" Width="90" />
<asp:RadioButton id="rdoys" runat="server" GroupName="sh" Text="已审" /><asp:RadioButton id="rdows" runat="server" GroupName="sh" Text="未审" Checked="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="bynf" HeaderText="毕业年份" SortExpression="bynf" />
<asp:BoundColumn DataField="dkje" HeaderText="贷款金额" SortExpression="dkje" />
<asp:BoundColumn DataField="qx" HeaderText="期限" />
<asp:BoundColumn DataField="jkrhkzh" HeaderText="还款账号" />
<asp:BoundColumn DataField="jkrlxdh" HeaderText="联系电话" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
