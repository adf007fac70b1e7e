<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TrainingPlanCategory30Page" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>培养计划学生(30类)</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br />
<uc1:SeachSel id="SeachSel1" runat="server" /><br /><uc1:SeachSel id="SeachSel2" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xslbmc" HeaderText="学生类别" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
