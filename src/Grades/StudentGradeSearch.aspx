<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.StudentGradeSearch" %>
<html><head><title>学生成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="StudentIdBox" runat="server" Width="90" /> 课程编号:<asp:TextBox id="CourseCodeBox" runat="server" Width="90" />
范围:<asp:DropDownList id="ScopeDropDown" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server" Visible="False">增加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<asp:Label id="CourseNameLabel" runat="server" /><asp:Label id="DegreeCreditsLabel" runat="server" /><asp:Label id="MinTotalCreditsLabel" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" SortExpression="kcbh" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" SortExpression="kcmc" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" SortExpression="kcxf" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" SortExpression="cj" />
<asp:BoundColumn DataField="gghcj" HeaderText="规格化成绩" SortExpression="gghcj" />
<asp:BoundColumn DataField="xwk1" HeaderText="学位课" SortExpression="xwk1" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" SortExpression="xxxq" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" SortExpression="cjsx" />
<asp:BoundColumn DataField="bz" HeaderText="备注" SortExpression="bz" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
