<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_lendmoney" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生贷款</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
贷款类型:<asp:DropDownList id="dlistdklx" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">国家助学贷款</asp:ListItem><asp:ListItem Value="2">生源地信用助学贷款</asp:ListItem></asp:DropDownList>
开始日期:<igtxt:WebDateTimeEdit id="txtRq1" runat="server" />至<igtxt:WebDateTimeEdit id="txtRq2" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="dklx" HeaderText="贷款类型" />
<asp:BoundColumn DataField="dkje" HeaderText="贷款金额" SortExpression="dkje" />
<asp:BoundColumn DataField="dkksrq" HeaderText="开始日期" SortExpression="dkksrq" />
<asp:BoundColumn DataField="dkjzrq" HeaderText="截止日期" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="student_lendtaskAction.aspx?Action=1&amp;id={0}" />
<asp:HyperLinkColumn Text="查看" DataNavigateUrlField="id" DataNavigateUrlFormatString="student_lendtaskAction.aspx?Action=2&amp;id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
