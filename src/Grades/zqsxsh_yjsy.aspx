<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.zqsxsh_yjsy" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>中期筛选审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br>
学号从:<asp:TextBox id="txtbxh" runat="server" Width="90" /> 到:<asp:TextBox id="txtexh" runat="server" Width="90" />
<asp:RadioButton id="rdosh1" runat="server" GroupName="sh" Text="未审" Checked="True" AutoPostBack="True" /><asp:RadioButton id="rdosh" runat="server" GroupName="sh" Text="已审" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="ywkhzp" HeaderText="考核组评语" />
<asp:BoundColumn DataField="status" HeaderText="状态" />
<asp:ButtonColumn Text="审核" CommandName="Update" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
