<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dsjf" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>导师经费汇总</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师经费汇总(按一级学科)</b><br>
<uc1:SearchYx id="SearchYx1" runat="server" />
年度:<asp:TextBox id="TextBox1" runat="server" Columns="6" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1" ErrorMessage="请输入年度" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="TextBox1" ValidationExpression="\d{4}" ErrorMessage="请输入正确的年度格式 如：2005" />
<input id="cmdQuery" type="image" alt="查询" runat="server" onclick="if (typeof(Page_ClientValidate) == 'function' &amp;&amp; !Page_ClientValidate('')) return false;" />
<input id="Button1" type="submit" value="返回" runat="server" causesvalidation="false" /><br>
<% if (ds.Tables.Count > 0) { %>
<h3><%= Server.HtmlEncode(yx) %> <%= Server.HtmlEncode(year) %>年度导师经费</h3>
<table border="1" cellspacing="0">
<tr><% foreach (System.Data.DataColumn c in ds.Tables[0].Columns) { %><th><%= Server.HtmlEncode(c.ColumnName) %></th><% } %></tr>
<% foreach (System.Data.DataRow r in ds.Tables[0].Rows) { %><tr><% foreach (object v in r.ItemArray) { %><td><%= Server.HtmlEncode(v.ToString()) %></td><% } %></tr>
<% } %>
</table>
<% } %>
</form></body></html>
