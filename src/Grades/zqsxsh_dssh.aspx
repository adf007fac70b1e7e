<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.zqsxsh_dssh" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>中期筛选导师审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:TemplateColumn HeaderText="导师意见"><ItemTemplate><asp:TextBox id="txtdsyj" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dsyj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:ButtonColumn Text="查看" CommandName="Update" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
