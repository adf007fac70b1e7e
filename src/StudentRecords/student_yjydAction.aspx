<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_yjydAction" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学籍异动登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不可为空" Display="None" /></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:TextBox id="txtxsxm" runat="server" Visible="False" /></td></tr>
<tr><td>异动类别</td><td><asp:DropDownList id="dlistyd" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="dlistyd" ErrorMessage="请选择异动类别" Display="None" />
<asp:Label id="lblxjnx" runat="server" Visible="False">年限</asp:Label><asp:DropDownList id="drpnx" runat="server" Visible="False"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem></asp:DropDownList></td>
<td>异动日期</td><td><igtxt:WebDateTimeEdit id="txtydrq" runat="server" /></td></tr>
<tr id="tr" runat="server"><td><asp:Label id="lbltxlr" runat="server" /></td>
<td colspan="3"><asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /><asp:DropDownList id="drpzy" runat="server" /><asp:DropDownList id="drpnj" runat="server" /><igtxt:WebDateTimeEdit id="txtrxsj" runat="server" />
<asp:CheckBox id="Chksfqy" runat="server" Text="启用新学号" AutoPostBack="True" /><asp:Label id="txthfxh" runat="server">新学号</asp:Label><asp:TextBox id="txtnewxh" runat="server" /></td></tr>
<tr><td>异动原因</td><td><asp:TextBox id="txtydyy" runat="server" /></td><td>异动文号</td><td><asp:TextBox id="txtydwh" runat="server" /></td></tr>
<tr><td>通知日期</td><td><asp:TextBox id="txttfrq" runat="server" /></td><td>备注</td><td><asp:TextBox id="txtbz" runat="server" /></td></tr>
<tr><td colspan="4"><asp:RadioButton id="rdtocd" runat="server" GroupName="zt" Text="转为出档" /><asp:RadioButton id="rdtozx" runat="server" GroupName="zt" Text="仍为在籍" />
<asp:CheckBox id="chjsxy" runat="server" Text="标记为转校" /></td></tr>
</table>
<asp:ValidationSummary id="ValidationSummary1" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
