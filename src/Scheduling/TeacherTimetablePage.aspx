<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.TeacherTimetablePage" %>
<html><head><title>教室课表查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="TermDropDown" runat="server" />
院系:<asp:DropDownList id="DepartmentDropDown" runat="server" AutoPostBack="True" /> 教室:<asp:DropDownList id="ClassroomDropDown" runat="server" />
<asp:TextBox id="TeacherCodeBox" runat="server" Visible="False" /><asp:TextBox id="TeacherNameBox" runat="server" Visible="False" />
<asp:RadioButton id="MatrixViewRadio" runat="server" GroupName="kb" Text="课表" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="ListViewRadio" runat="server" GroupName="kb" Text="课程列表" AutoPostBack="True" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="Linkbutton1" runat="server">打印课表</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">打印排课情况</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" />
<asp:Label id="Label1" runat="server" Visible="False">未排时间的课程:</asp:Label>
<asp:DataGrid id="Datagrid2" runat="server" AutoGenerateColumns="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级" /><asp:BoundColumn DataField="kcmc" HeaderText="课程" /><asp:BoundColumn DataField="zjjs" HeaderText="主讲教师" /><asp:BoundColumn DataField="skdd" HeaderText="上课地点" /><asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgData4" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
