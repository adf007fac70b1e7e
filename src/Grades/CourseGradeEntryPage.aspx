<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseGradeEntryPage" %>
<html><head><title>按课程录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="CourseTitleLabel" runat="server">课程编号</asp:Label> <asp:TextBox id="CourseCodeBox" runat="server" /> <asp:Label id="CourseNameLabel" runat="server" />
年级 <asp:DropDownList id="GradeYearList" runat="server" /> 学期 <asp:DropDownList id="TermList" runat="server" /> <asp:DropDownList id="CourseList" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton3" runat="server" Visible="False" /> <asp:LinkButton id="Linkbutton1" runat="server" Visible="False" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwk") %><asp:Label id="lblxwk" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xklx") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学期"><ItemTemplate><asp:DropDownList id="drpxq" runat="server" /><asp:Label id="lblxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "termcode") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drpCJ" runat="server" /><asp:Label id="lbltjbj" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "tjbj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
