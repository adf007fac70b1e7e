<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.CourseSelectionEdit" %>
<html>
<head><title>选课换班</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="txtxh" runat="server" /> <asp:Label id="lblxm" runat="server" />
课程编号:<asp:TextBox id="txtkcbh" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="CourseSelectionQuery.aspx">返回</asp:HyperLink>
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
<asp:BoundColumn DataField="xklx" HeaderText="学位课" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
换到班级:<asp:DropDownList id="dropbj" runat="server" />
<asp:ImageButton id="ImageButton1" runat="server" AlternateText="换班" />
</form>
</body>
</html>
