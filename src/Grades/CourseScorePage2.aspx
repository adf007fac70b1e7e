<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseScorePage2" %>
<html><head><title>按培养方案录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程编号 <asp:TextBox id="CourseCodeBox" runat="server" /> <asp:Label id="CourseNameLabel" runat="server" /> 年级 <asp:DropDownList id="GradeYearList" runat="server" />
学期 <asp:DropDownList id="TermList" runat="server" /> <asp:DropDownList id="QueryTermList" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server" Visible="False" /> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="CourseTitleLabel" runat="server" /> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lblxh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xh") %>' /><asp:Label id="lblbjid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "bjid") %>' /><asp:Label id="lblxxxq" runat="server" Visible="False" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:TemplateColumn HeaderText="学位课"><ItemTemplate><asp:Label id="lblxwk1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xwk1") %>' /><asp:DropDownList id="droxwk1" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="考试学期"><ItemTemplate><asp:Label id="lblksxq1" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "termcode") %>' /><asp:DropDownList id="drpksxq" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:Label id="lblxxxq1" runat="server" Visible="False" /><asp:DropDownList id="droxxxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem></asp:DropDownList><asp:DropDownList id="droxxxq1" runat="server" style="display:none"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:TextBox id="txtycj" runat="server" style="display:none" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drpCJ" runat="server" /><asp:DropDownList id="drpCJ1" runat="server" style="display:none" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox id="txtbz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
