<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GradeEntryPage2" %>
<html><head><title>任课教师录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="InfoTable" runat="server"><tr><td>
学期 <asp:DropDownList id="TermDropDown" runat="server" AutoPostBack="True" /> 开课班 <asp:DropDownList id="drobj" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:TextBox id="GradeTextBox" runat="server" Visible="False" />
<asp:Label id="Label3" runat="server">当前学期:</asp:Label><asp:Label id="CurrentTermLabel" runat="server" /> <asp:Label id="lblCtermname" runat="server" /><asp:Label id="lblCtermcode" runat="server" Visible="False" />
课程:<asp:Label id="CourseTitleLabel" runat="server" />
</td></tr></table>
<table id="Table2" runat="server"><tr><td>
<asp:CheckBox id="RatioEnabledCheckBox" runat="server" Text="启用比例" AutoPostBack="True" /> <asp:CheckBox id="DailyScoreCheckBox" runat="server" Text="打印平时成绩" />
<asp:Label id="DailyScoreLabel" runat="server">平时成绩比例</asp:Label><asp:TextBox id="DailyRatioTextBox" runat="server" Width="40" /><asp:Label id="Label4" runat="server">%</asp:Label>
<asp:Label id="FinalScoreLabel" runat="server">期末成绩比例</asp:Label><asp:TextBox id="FinalRatioTextBox" runat="server" Width="40" /><asp:Label id="Label5" runat="server">%</asp:Label>
</td></tr></table>
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">提交</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:Button id="BackToHomeButton" runat="server" Text="安装打印控件" /> <asp:Label id="Label6" runat="server" /><asp:HyperLink id="HyperLink1" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Image id="Image1" runat="server" Visible="False" /><asp:Image id="Image2" runat="server" Visible="False" />
<asp:Label id="lblNum" runat="server" /><asp:Label id="AverageLabel" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn HeaderText="平时成绩"><ItemTemplate><asp:TextBox id="txtpscj" runat="server" Width="40" Text='<%# DataBinder.Eval(Container.DataItem, "pscj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="期末成绩"><ItemTemplate><asp:TextBox id="txtqmcj" runat="server" Width="40" Text='<%# DataBinder.Eval(Container.DataItem, "qmcj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="等级"><ItemTemplate><asp:DropDownList id="drpCJ" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="cj" HeaderText="原成绩" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
