<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.CourseGradeEntryPage4" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy1" Src="../SearchYxZy1.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>专业学位按课程录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy1 id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br>
学号:<asp:TextBox id="StudentIdBox" runat="server" Width="90" />到<asp:TextBox id="StudentIdEndBox" runat="server" Width="90" />
课程编号:<asp:TextBox id="CourseCodeBox" runat="server" Width="90" /> <asp:Label id="CourseNameLabel" runat="server" /><br>
学期:<asp:DropDownList id="TermDropDown" runat="server" /> 学位课:<asp:DropDownList id="ModeDropDown" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList>
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" /> <asp:Label id="GradeLabel" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="dqxq" HeaderText="当前学期" />
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:Label id="Label2" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /><asp:DropDownList id="drpxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩属性"><ItemTemplate><asp:Label id="lblkslx" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "kslx") %>' /><asp:DropDownList id="drokslx" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtcj" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="等级"><ItemTemplate><asp:DropDownList id="drpCJ" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="cj" HeaderText="原成绩" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
