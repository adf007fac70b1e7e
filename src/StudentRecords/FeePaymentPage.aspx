<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.FeePaymentPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<html><head><title>专业学位研究生交费登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" />
学号:<asp:TextBox id="txtxh" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="jfrq" HeaderText="交费日期" SortExpression="jfrq" />
<asp:BoundColumn DataField="jfje" HeaderText="交费金额" SortExpression="jfje" />
<asp:TemplateColumn HeaderText="修改"><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" OnClientClick="return confirm('确定要删除该交费信息吗?')">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
