<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.FeePaymentEdit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>专业学位研究生交费登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblRightID" runat="server" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不可为空" Display="None" /></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="txtxm" ErrorMessage="没有该学号的学生" Display="None" /></td></tr>
<tr><td>交费日期</td><td><igtxt:WebDateTimeEdit id="txtjfrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtjfrq" ErrorMessage="交费日期不可为空" Display="None" /></td>
<td>交费金额</td><td><asp:TextBox id="txtjfje" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtjfje" ErrorMessage="交费金额不可为空" Display="None" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:ImageButton id="btnSearch" runat="server" Visible="False" /> <asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="FeePaymentPage.aspx">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" Visible="False" />
</form>
</body></html>
