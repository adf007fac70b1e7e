<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kbcx_rkjs_jsfw" %>
<html>
<head><title>教师课表查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpxq" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="Linkbutton1" runat="server">课表打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" />
<asp:Label id="Label1" runat="server" Visible="False">未排上课时间的班级</asp:Label>
<asp:DataGrid id="Datagrid2" runat="server" AutoGenerateColumns="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程" />
<asp:BoundColumn DataField="zjjs" HeaderText="主讲教师" />
<asp:BoundColumn DataField="skdd" HeaderText="上课地点" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
