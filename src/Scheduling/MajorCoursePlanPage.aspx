<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.MajorCoursePlanPage" %>
<html>
<head><title>专业学位培养计划</title></head>
<body>
<form id="Form1" method="post" runat="server">
年级:<asp:DropDownList id="GradeDropDown" runat="server" AutoPostBack="True" /> 专业:<asp:DropDownList id="MajorDropDown" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="choosekc" runat="server">从课程库选课</asp:LinkButton>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<br /><asp:Label id="lblNum" runat="server" /> <asp:Label id="lbltitle" runat="server" /> <asp:Label id="Label1" runat="server" />
<asp:Label id="DegreeCreditsLabel" runat="server" Style="display:none" /><asp:Label id="TotalCreditsLabel" runat="server" Style="display:none" />
<asp:Label id="lblMessage" runat="server" /> <asp:ValidationSummary id="valSum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="kcbh">
<Columns>
<asp:TemplateColumn HeaderText="选"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="zu1" HeaderText="选课组" />
<asp:BoundColumn DataField="zu" HeaderText="组" />
<asp:BoundColumn DataField="zunum1" HeaderText="至少" />
<asp:BoundColumn DataField="zunum2" HeaderText="至多" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="xklx" HeaderText="类型" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kcxs" HeaderText="学时" />
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:DropDownList id="drpxq" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem></asp:DropDownList><asp:Label id="lblkksj" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "kksj") %>' /><asp:Label id="lblkkxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox id="txtbz" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table id="CoursePanel" runat="server"><tr><td>
开课院系:<asp:DropDownList id="txtYXSH" runat="server" AutoPostBack="True" /> 课程:<asp:TextBox id="txtSeachkc" runat="server" />
<asp:LinkButton id="cmdSeachEmp" runat="server">查找</asp:LinkButton> <asp:ImageButton id="Imagebutton2" runat="server" AlternateText="关闭" />
<asp:DataGrid id="dgDatakc" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">加入</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body>
</html>
