<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TrainingPlanStatisticsPage" %>
<html><head><title>培养计划课程统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="DepartmentDropDown" runat="server" /> 年级:<asp:DropDownList id="GradeDropDown" runat="server" AutoPostBack="True" />
学期:<asp:DropDownList id="drpterm1" runat="server" />至<asp:DropDownList id="drpterm2" runat="server" />
<asp:CheckBox id="CourseTypeCheckBox" runat="server" Text="只统计学位课" />
人数不少于:<asp:TextBox id="RowCountTextBox" runat="server" Columns="4" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<Columns>
<asp:TemplateColumn HeaderText="明细"><ItemTemplate><asp:LinkButton id="lnkDetail" runat="server" CommandName="Update">明细</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
