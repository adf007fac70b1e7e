<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xscjcx" %>
<html><head><title>学生成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:TextBox id="txtxh" runat="server" Width="100" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxh" ErrorMessage="请输入学号" Display="None" />
密码:<asp:TextBox id="txtpasswd" runat="server" TextMode="Password" Width="100" />
<input id="Image2" type="image" alt="查询" runat="server" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<span id="span1" runat="server">
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="pscj" HeaderText="平时成绩" />
<asp:BoundColumn DataField="qmcj" HeaderText="期末成绩" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="khxs" HeaderText="考核形式" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
</span>
</form>
</body></html>
