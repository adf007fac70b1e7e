<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.ScoreQueryPage" %>
<html><head><title>考生成绩查询(准考证号)</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>考生成绩查询(准考证号)</h3>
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
<tr><td>准考证号</td><td><asp:Label id="lblzkzh" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label id="Label1" runat="server" /></td></tr>
<tr><td>外语</td><td><asp:Label id="Label3" runat="server" /></td></tr>
<tr><td>数学</td><td><asp:Label id="Label4" runat="server" /></td></tr>
<tr><td>专业课</td><td><asp:Label id="Label5" runat="server" /></td></tr>
<tr><td>面试</td><td><asp:Label id="Label6" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:Label id="Label8" runat="server" /></td></tr>
<tr><td>录取情况</td><td><asp:Label id="Label2" runat="server" /></td></tr>
</table>
</span>
</form>
</body></html>
