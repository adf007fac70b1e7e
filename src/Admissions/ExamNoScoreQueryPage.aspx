<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.ExamNoScoreQueryPage" %>
<html><head><title>初试成绩查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>初试成绩查询</h3>
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>考生编号</td><td><asp:TextBox id="txtksbh" runat="server" /></td></tr>
<tr><td>证件号码</td><td><asp:TextBox id="txtzjhm" runat="server" /></td></tr>
</table>
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtksbh" ErrorMessage="请输入考生编号!" Display="None" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtzjhm" ErrorMessage="请输入证件号码!" Display="None" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtksbh" ValidationExpression="\w{2,}" ErrorMessage="编号格式不对!" Display="None" />
<input type="image" id="Image2" runat="server" alt="查询" />
<asp:Label id="lblresult" runat="server" Visible="False">没有找到您的成绩, 请核对输入的信息!</asp:Label>
<asp:Label id="lblresult1" runat="server" Visible="False">成绩尚未公布或查询出错!</asp:Label>
<span id="span1" runat="server">
<h4><asp:Label id="LabelTitle" runat="server">初试成绩</asp:Label></h4>
<table>
<tr><td>考生编号</td><td><asp:Label id="lblksbh" runat="server" /></td></tr>
<tr><td>姓名</td><td><asp:Label id="Labelxm" runat="server" /></td></tr>
<tr><td id="zztd1" runat="server">政治理论 <asp:Label id="Label1" runat="server" /> <asp:Label id="Label2" runat="server" /></td><td id="zztd2" runat="server"><asp:Label id="Label3" runat="server" /></td></tr>
<tr><td id="wgytd1" runat="server">外国语 <asp:Label id="Label4" runat="server" /> <asp:Label id="Label5" runat="server" /></td><td id="wgytd2" runat="server"><asp:Label id="Label6" runat="server" /></td></tr>
<tr><td id="ywk1td1" runat="server">业务课一 <asp:Label id="Label7" runat="server" /> <asp:Label id="Label8" runat="server" /></td><td id="ywk1td2" runat="server"><asp:Label id="Label9" runat="server" /></td></tr>
<tr><td id="ywk2td1" runat="server">业务课二 <asp:Label id="Label10" runat="server" /> <asp:Label id="Label11" runat="server" /></td><td id="ywk2td2" runat="server"><asp:Label id="Label12" runat="server" /></td></tr>
<tr><td>总分</td><td><asp:Label id="Label14" runat="server" /></td></tr>
<tr><td id="lqqktd1" runat="server">录取情况</td><td id="lqqktd2" runat="server"><asp:Label id="Label15" runat="server" /></td></tr>
</table>
</span>
<asp:TextBox id="txtzkzh" runat="server" Visible="False" />
<asp:Label id="lblzkzh" runat="server" Visible="False" />
</form>
</body></html>
