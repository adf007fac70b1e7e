<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.CourseSelectionQuery" %>
<html>
<head><title>选课结果查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="txtxq" runat="server" />
学号:<asp:TextBox id="txtxh" runat="server" /> <asp:Label id="lblxm" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<br /><asp:Label id="lblNum" runat="server" /> <asp:Label id="lbltitle" runat="server" /> <asp:Label id="Label1" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="yxmc" HeaderText="开课院系" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="jsbh" HeaderText="教室" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="xklx" HeaderText="学位课" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="bjid" HeaderText="班级编号" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton2" runat="server" CommandName="Update">换班</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
