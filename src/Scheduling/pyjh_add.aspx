<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyjh_add" %>
<html>
<head><title>培养计划录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="txtxh" runat="server" /> 培养方案年度:<asp:DropDownList id="drpnd" runat="server" />
<asp:Button id="btnOK" runat="server" Text="确定" />
<asp:LinkButton id="choosekc" runat="server">从课程库选课</asp:LinkButton>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<br /><asp:Label id="lblNum" runat="server" /> <asp:Label id="lbltitle" runat="server" /> <asp:Label id="Label1" runat="server" /> <asp:Label id="lblstatus" runat="server" />
<asp:Label id="lblxwxf" runat="server" Style="display:none" /><asp:Label id="lblzxf" runat="server" Style="display:none" /><asp:Label id="lblzgxf" runat="server" Style="display:none" />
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
<asp:ImageButton id="Imagebutton1" runat="server" ImageUrl="../Images/T02.gif" AlternateText="博士英语代替课程" Visible="False" />
<asp:LinkButton id="linkchkc" runat="server">博士英语代替课程</asp:LinkButton>
<table id="tbchoicekc" runat="server"><tr><td>
<asp:Label id="lblbz" runat="server" /><asp:Label id="lblbz1" runat="server" />
<asp:DataGrid id="dgDataYyKc" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="选"><ItemTemplate><asp:CheckBox id="chkSel1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="sbhkcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="jsxm" HeaderText="任课教师" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:BoundColumn DataField="bj" HeaderText="标记" />
</Columns>
</asp:DataGrid>
<asp:LinkButton id="Linkbutton4" runat="server">提交博士英语课程</asp:LinkButton>
</td></tr></table>
<table id="tblkc" runat="server"><tr><td>
开课院系:<asp:DropDownList id="txtYXSH" runat="server" AutoPostBack="True" /> 课程:<asp:TextBox id="txtSeachkc" runat="server" />
<asp:LinkButton id="cmdSeachEmp" runat="server">查找</asp:LinkButton> <asp:ImageButton id="Imagebutton2" runat="server" AlternateText="关闭" />
<asp:DataGrid id="dgDatakc" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="kkjj" HeaderText="开课季节" />
<asp:BoundColumn DataField="jsxm" HeaderText="任课教师" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">加入</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body>
</html>
