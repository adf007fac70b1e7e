<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.SupervisorSummaryPage" %>
<html><head><title>导师指导学生汇总</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:DropDownList id="DropDownDepartment" runat="server" Visible="False" /> <asp:DropDownList id="drods" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" visible="false" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="dsxm" HeaderText="指导教师" />
<asp:BoundColumn DataField="y1" HeaderText="指导研一学生数" />
<asp:BoundColumn DataField="y2" HeaderText="指导研二学生数" />
<asp:BoundColumn DataField="y3" HeaderText="指导研三学生数" />
<asp:BoundColumn DataField="xszs" HeaderText="指导学生总数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
