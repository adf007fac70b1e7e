<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseGradeEntryPage3" %>
<html><head><title>专业学位按开课班录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系 <asp:DropDownList id="drpDepartment" runat="server" AutoPostBack="True" /> 学期 <asp:DropDownList id="drpTerm" runat="server" AutoPostBack="True" />
课程 <asp:DropDownList id="drpCourse" runat="server" AutoPostBack="True" /> 开课班 <asp:DropDownList id="drpClass" runat="server" AutoPostBack="True" />
<asp:TextBox id="txtCourseCode" runat="server" Visible="False" /><asp:TextBox id="txtCourseName" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">平均成绩</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" /><asp:Label id="lblAverageScore" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="zydm" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="等级"><ItemTemplate><asp:DropDownList id="drpCJ" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="cj" HeaderText="原成绩" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
