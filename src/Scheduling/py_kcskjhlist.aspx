<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.py_kcskjhlist" %>
<html><head><title>课程授课计划</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpxq" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">新增</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server" Visible="False">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:HyperLinkColumn DataTextField="kcmc" HeaderText="课程名称" DataNavigateUrlField="kcbh" DataNavigateUrlFormatString="py_kcskjhedit.aspx?kcbh={0}" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kkfs" HeaderText="考核方式" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
