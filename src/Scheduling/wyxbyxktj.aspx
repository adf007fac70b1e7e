<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.wyxbyxktj" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>外院系学生选本院课程统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="droxq" runat="server" />
所在院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" />
培养院系:<asp:DropDownList id="drppyyx" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="kcbj" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="pyyxmc" Visible="False" />
<asp:BoundColumn DataField="pyyx" Visible="False" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="pyyxmc" HeaderText="培养院系" />
<asp:BoundColumn DataField="rs" HeaderText="选课人数" />
<asp:TemplateColumn HeaderText="详细"><ItemTemplate><asp:LinkButton id="lnkMx" runat="server" CommandName="Update">学生</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
