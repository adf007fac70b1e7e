<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TrainingPlanPage" %>
<html><head><title>学生培养计划</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblxh" runat="server" /> <asp:Label id="lblxm" runat="server" /> <asp:Label id="Label1" runat="server" />
<asp:LinkButton id="choosekc" runat="server">选课</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="linkExit" runat="server">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" />
<asp:Label id="lblNum" runat="server" /><asp:Label id="lbltitle" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="kcbh" PageSize="14">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kcxs" HeaderText="学时" />
<asp:TemplateColumn HeaderText="修课类型"><ItemTemplate><asp:Label id="xkxl" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xklx") %>' /><asp:DropDownList id="droxklx" runat="server"><asp:ListItem Value="1">学位课</asp:ListItem><asp:ListItem Value="0">非学位课</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:Label id="lblxxxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /><asp:DropDownList id="drpxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox id="txtbz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table id="CourseTable" runat="server"><tr><td>
开课院系:<asp:DropDownList id="txtYXSH" runat="server" AutoPostBack="True" />
课程:<asp:TextBox id="txtSeachkc" runat="server" /> <asp:LinkButton id="cmdSeachEmp" runat="server">查找</asp:LinkButton>
<asp:ImageButton id="Imagebutton2" runat="server" AlternateText="关闭" />
<asp:DataGrid id="dgDatakc" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="jsxm" HeaderText="教师" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:LinkButton id="lnkChoose" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body></html>
