<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyjhzd_zyxws" %>
<html>
<head><title>专业学位班级培养计划</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lbltitle" runat="server" /> <asp:Label id="lblMessage" runat="server" />
年级:<asp:DropDownList id="drpnj" runat="server" AutoPostBack="True" />
班级:<asp:DropDownList id="drpbj" runat="server" AutoPostBack="True" />
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:Label id="lblNum" runat="server" /> <asp:Label id="Label1" runat="server" /> <asp:Label id="lblzxf" runat="server" /> <asp:Label id="lblxwxf" runat="server" />
<asp:LinkButton id="choosekc" runat="server">选择课程</asp:LinkButton>
<asp:LinkButton id="cmdAdd" runat="server">提交</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="kcbh" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:TemplateColumn HeaderText="课程性质"><ItemTemplate><asp:Label id="lblxklx" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xklx") %>' /><asp:DropDownList id="drpxklx" runat="server"><asp:ListItem Value="1">学位课</asp:ListItem><asp:ListItem Value="0">非学位课</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:Label id="lblxxxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /><asp:DropDownList id="drpxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<table id="tblkc" runat="server"><tr><td>
院系:<asp:DropDownList id="txtYXSH" runat="server" AutoPostBack="True" />
课程编号或名称:<asp:TextBox id="txtSeachkc" runat="server" />
<asp:LinkButton id="cmdSeachEmp" runat="server">查找</asp:LinkButton>
<asp:ImageButton id="Imagebutton2" runat="server" AlternateText="关闭" />
<asp:DataGrid id="dgDatakc" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:LinkButton id="lnkXz" runat="server" CommandName="Update">选择</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body>
</html>
