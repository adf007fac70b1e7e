<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.ReviewSummaryPage" %>
<html><head><title>学位讨论汇总表</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="YearDropDown" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="BatchDropDown" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="fwhbh" HeaderText="编号" SortExpression="fwhbh" />
<asp:BoundColumn DataField="fwhmc" HeaderText="分委员会" SortExpression="fwhmc" />
<asp:BoundColumn DataField="tlrs" HeaderText="讨论人数" SortExpression="tlrs" />
<asp:BoundColumn DataField="tgrs" HeaderText="通过" SortExpression="tgrs" />
<asp:BoundColumn DataField="wtgrs" HeaderText="未通过" SortExpression="wtgrs" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update">明细</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
