<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GradeEntryPage" %>
<html><head><title>按学生录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号 <asp:TextBox id="StudentIdBox" runat="server" /> <asp:Label id="StudentNameLabel" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:DropDownList id="CourseDropDown" runat="server" Visible="False" /> <asp:Label id="CourseNameLabel" runat="server" /> <asp:Label id="Label1" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton> <asp:LinkButton id="Save" runat="server" Visible="False" /> <asp:LinkButton id="Linkbutton3" runat="server" Visible="False" />
<asp:HyperLink id="Hyperlink1" runat="server" Visible="False" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" /><br>
<asp:Label id="MinimumCreditsLabel" runat="server" /> <asp:Label id="DegreeCreditsLabel" runat="server" /> <asp:Label id="DegreeSummaryLabel" runat="server" /> <asp:Label id="EarnedCreditsLabel" runat="server" /> <asp:Label id="EarnedCreditsLabel1" runat="server" />
<h4>课程成绩(第一学期)</h4> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="课程编号"><ItemTemplate><asp:Label id="lblxh" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /><asp:Label id="lblbjid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "bjid") %>' /><asp:Label id="lblkcbh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwk") %><asp:Label id="lblxwk" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xklx") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="ssxqs" HeaderText="学期数" />
<asp:TemplateColumn HeaderText="学期"><ItemTemplate><asp:DropDownList id="drpxq" runat="server" /><asp:Label id="lblxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "termcode") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drpCJ" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<h4>两学期课程成绩(第二学期)</h4> <asp:LinkButton id="Linkbutton1" runat="server">保存</asp:LinkButton>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="课程编号"><ItemTemplate><asp:Label id="lblxh1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /><asp:Label id="lblbjid1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "bjid") %>' /><asp:Label id="lblkcbh1" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "xwk") %><asp:Label id="lblxwk12" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xklx") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="学期"><ItemTemplate><asp:DropDownList id="drpxq1" runat="server" /><asp:Label id="lblxq1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "termcode") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj1" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drpCJ1" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
