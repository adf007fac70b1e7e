<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.rkjs" %>
<html><head><title>研究生处教师信息</title></head>
<body><form id="Form1" method="post" runat="server">
<b>研究生处教师信息</b> <asp:Label id="lblNum" runat="server" /><br>
单位:<asp:DropDownList id="drpyx" runat="server" /> 编号或姓名:<asp:TextBox id="txtSearch" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" DataKeyField="jsbh">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="jsbh" HeaderText="教师编号" />
<asp:BoundColumn DataField="jsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xbm" HeaderText="性别" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="xsmc" HeaderText="单位" />
<asp:BoundColumn DataField="gbzw" HeaderText="职务" />
<asp:BoundColumn DataField="zyjszw" HeaderText="职称" />
<asp:BoundColumn DataField="email" HeaderText="电子邮件" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="jsbh" DataNavigateUrlFormatString="rkjsedit.aspx?jsbh={0}" HeaderText="修改" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
