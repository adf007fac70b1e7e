<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseAssessmentDetailPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>中期考核筛选</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="tableMain" runat="server"><tr><td>
<uc1:SearchNj id="SearchNj1" runat="server" />
<asp:RadioButtonList id="RadioButtonList1" runat="server" AutoPostBack="True" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1" Selected="True">高规格毕业生分布</asp:ListItem><asp:ListItem Value="2">不及格学生名单</asp:ListItem><asp:ListItem Value="3">毕业学分审核</asp:ListItem>
</asp:RadioButtonList>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</td></tr></table>
<table id="tableGrades" runat="server"><tr><td>
规格化平均分不低于:<asp:TextBox id="txtzgf" runat="server" Width="40" /> 低于:<asp:TextBox id="txtdf" runat="server" Width="40" /> 学位课不及格门数不少于:<asp:TextBox id="txtbjg" runat="server" Width="40" />
</td></tr></table>
<table id="tableOverallPanel" runat="server"><tr><td>
<asp:LinkButton id="Linkbutton1" runat="server">查询条件</asp:LinkButton> <asp:HyperLink id="Hyperlink1" runat="server" NavigateUrl="javascript:window.print()">打印</asp:HyperLink>
<h4>规格化成绩高分段</h4>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False" AllowPaging="True"><Columns><asp:BoundColumn DataField="xh" HeaderText="学号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="yxmc" HeaderText="院系" /><asp:BoundColumn DataField="zymc" HeaderText="专业" /><asp:BoundColumn DataField="pjgghcj" HeaderText="规格化平均分" /><asp:BoundColumn DataField="bjgms" HeaderText="学位课不及格门数" /></Columns></asp:DataGrid>
<h4>规格化成绩中分段</h4>
<asp:DataGrid id="dgData2" runat="server" AutoGenerateColumns="False" AllowPaging="True"><Columns><asp:BoundColumn DataField="xh" HeaderText="学号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="yxmc" HeaderText="院系" /><asp:BoundColumn DataField="zymc" HeaderText="专业" /><asp:BoundColumn DataField="pjgghcj" HeaderText="规格化平均分" /><asp:BoundColumn DataField="bjgms" HeaderText="学位课不及格门数" /></Columns></asp:DataGrid>
<h4>规格化成绩低分段</h4>
<asp:DataGrid id="dgData3" runat="server" AutoGenerateColumns="False" AllowPaging="True"><Columns><asp:BoundColumn DataField="xh" HeaderText="学号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="yxmc" HeaderText="院系" /><asp:BoundColumn DataField="zymc" HeaderText="专业" /><asp:BoundColumn DataField="pjgghcj" HeaderText="规格化平均分" /><asp:BoundColumn DataField="bjgms" HeaderText="学位课不及格门数" /></Columns></asp:DataGrid>
<h4>学位课不及格</h4>
<asp:DataGrid id="dgData4" runat="server" AutoGenerateColumns="False" AllowPaging="True"><Columns><asp:BoundColumn DataField="xh" HeaderText="学号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="yxmc" HeaderText="院系" /><asp:BoundColumn DataField="zymc" HeaderText="专业" /><asp:BoundColumn DataField="pjgghcj" HeaderText="规格化平均分" /><asp:BoundColumn DataField="bjgms" HeaderText="学位课不及格门数" /></Columns></asp:DataGrid>
</td></tr></table>
<table id="tableFailPanel" runat="server"><tr><td>
<asp:LinkButton id="Linkbutton2" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="Hyperlink2" runat="server" NavigateUrl="javascript:window.print()">打印</asp:HyperLink>
<asp:DataGrid id="dgData7" runat="server" AutoGenerateColumns="False" AllowPaging="True"><Columns><asp:BoundColumn DataField="xh" HeaderText="学号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="yxmc" HeaderText="院系" /><asp:BoundColumn DataField="kcbh" HeaderText="课程编号" /><asp:BoundColumn DataField="kcmc" HeaderText="课程名称" /><asp:BoundColumn DataField="cj" HeaderText="成绩" /></Columns></asp:DataGrid>
</td></tr></table>
<table id="tableRatePanel" runat="server"><tr><td>
<asp:DataGrid id="dgData6" runat="server" AutoGenerateColumns="False" AllowPaging="True"><Columns><asp:BoundColumn DataField="xh" HeaderText="学号" /><asp:BoundColumn DataField="xm" HeaderText="姓名" /><asp:BoundColumn DataField="yxmc" HeaderText="院系" /><asp:BoundColumn DataField="zymc" HeaderText="专业" /><asp:BoundColumn DataField="zxf" HeaderText="应修总学分" /><asp:BoundColumn DataField="yxzxf" HeaderText="已修总学分" /><asp:BoundColumn DataField="qxf" HeaderText="缺学分" /></Columns></asp:DataGrid>
</td></tr></table>
</form>
</body></html>
