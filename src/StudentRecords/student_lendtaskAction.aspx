<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_lendtaskAction" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生贷款登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不可为空" Display="None" /></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>贷款类型</td><td><asp:DropDownList id="dlistdklx" runat="server"><asp:ListItem Value="1">国家助学贷款</asp:ListItem><asp:ListItem Value="2">生源地信用助学贷款</asp:ListItem></asp:DropDownList></td>
<td>贷款金额</td><td><igtxt:WebNumericEdit id="txtje" runat="server" /></td></tr>
<tr><td>开始日期</td><td><igtxt:WebDateTimeEdit id="txtksrq" runat="server" /></td><td>截止日期</td><td><igtxt:WebDateTimeEdit id="txtjzrq" runat="server" /></td></tr>
<tr><td>年度1</td><td><asp:TextBox id="txtnd1" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator3" runat="server" ControlToValidate="txtnd1" ErrorMessage="年度1不可为空" Display="None" /><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtnd1" ValidationExpression="\d{4}" ErrorMessage="年度1应为四位年份" Display="None" /></td>
<td>金额</td><td><igtxt:WebNumericEdit id="txtnd1je" runat="server" /></td></tr>
<tr><td>年度2</td><td><asp:TextBox id="txtnd2" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="txtnd2" ValidationExpression="\d{4}" ErrorMessage="年度2应为四位年份" Display="None" /></td>
<td>金额</td><td><igtxt:WebNumericEdit id="txtnd2je" runat="server" /></td></tr>
<tr><td>年度3</td><td><asp:TextBox id="txtnd3" runat="server" /><asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="txtnd3" ValidationExpression="\d{4}" ErrorMessage="年度3应为四位年份" Display="None" /></td>
<td>金额</td><td><igtxt:WebNumericEdit id="txtnd3je" runat="server" /></td></tr>
<tr><td>贷款原因</td><td><asp:TextBox id="txtyy" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="txtnd1" ErrorMessage="年度1不可为空" Display="None" /></td>
<td>备注</td><td><asp:TextBox id="txtbz" runat="server" /><asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="txtxm" ErrorMessage="姓名不可为空" Display="None" /><asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="txtyy" ErrorMessage="贷款原因不可为空" Display="None" /></td></tr>
</table>
<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="txtnd2" ControlToCompare="txtnd1" Operator="GreaterThan" Type="Integer" ErrorMessage="年度2应在年度1之后" Display="None" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="student_lendmoney.aspx">返回</asp:HyperLink>
</form>
</body></html>
