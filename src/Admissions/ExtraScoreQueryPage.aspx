<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.ExtraScoreQueryPage" %>
<html><head><title>考生成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>考生成绩查询</h3>
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>准考证号</td><td><asp:TextBox id="txtzkzh" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:TextBox id="txtname" runat="server" /></td></tr>
</table>
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtzkzh" ErrorMessage="请输入准考证号!" Display="None" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtname" ErrorMessage="请输入姓名!" Display="None" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtzkzh" ValidationExpression="\w{2,}" ErrorMessage="编号格式不对!" Display="None" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:Label id="lblresult" runat="server" Visible="False">没有找到您的成绩, 请核对输入的信息!</asp:Label>
<asp:Label id="lblresult1" runat="server" Visible="False">成绩尚未公布或查询出错!</asp:Label>
<span id="span1" runat="server">
<table>
<tr><td>类别</td><td><asp:Label id="lblssxwlbmc" runat="server" /></td></tr>
<tr><td>准考证号</td><td><asp:Label id="lblzkzh" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>课程一</td><td><asp:Label id="lblkcmc1" runat="server" /></td></tr>
<tr><td>课程二</td><td><asp:Label id="lblkcmc2" runat="server" /></td></tr>
<tr><td>课程三</td><td><asp:Label id="lblkcmc3" runat="server" /></td></tr>
<tr><td>课程四</td><td><asp:Label id="lblkcmc4" runat="server" /></td></tr>
<tr><td>课程五</td><td><asp:Label id="lblkcmc5" runat="server" /></td></tr>
<tr><td>课程一成绩</td><td><asp:Label id="lblkccj1" runat="server" /></td></tr>
<tr><td>课程二成绩</td><td><asp:Label id="lblkccj2" runat="server" /></td></tr>
<tr><td>课程三成绩</td><td><asp:Label id="lblkccj3" runat="server" /></td></tr>
<tr><td>课程四成绩</td><td><asp:Label id="lblkccj4" runat="server" /></td></tr>
<tr><td>课程五成绩</td><td><asp:Label id="lblkccj5" runat="server" /></td></tr>
<tr><td>录取情况</td><td><asp:Label id="lblsflq" runat="server" /></td></tr>
</table>
</span>
</form>
</body></html>
