<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.xsjfdjedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学生交费登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblRightID" runat="server" />
<table>
<tr><td>学号</td><td><asp:TextBox id="txtxh" runat="server" AutoPostBack="True" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtxh" ErrorMessage="学号不可为空" Display="None" /></td>
<td>姓名</td><td><asp:TextBox id="txtxm" runat="server" /></td></tr>
<tr><td>院系</td><td><asp:TextBox id="txtyxmc" runat="server" /></td>
<td>单据号</td><td><asp:TextBox id="txtdjh" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtdjh" ErrorMessage="单据号不可为空" Display="None" /></td></tr>
<tr><td>费用类别</td><td><asp:DropDownList id="drpfylb" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="drpfylb" ErrorMessage="请选择费用类别" Display="None" /></td>
<td>付款方式</td><td><asp:DropDownList id="drpfkfs" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="drpfkfs" ErrorMessage="请选择付款方式" Display="None" /></td></tr>
<tr><td>年度</td><td><asp:TextBox id="txtnd" runat="server" /></td>
<td>是否减免</td><td><asp:DropDownList id="drpbx" runat="server"><asp:ListItem Value="0">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>交费日期</td><td><igtxt:WebDateTimeEdit id="txtjfrq" runat="server" /></td>
<td>交费金额</td><td><asp:TextBox id="txtjfje" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtjfje" ErrorMessage="交费金额不可为空" Display="None" /></td></tr>
<tr><td>备注</td><td colspan="3"><asp:TextBox id="txtbz" runat="server" TextMode="MultiLine" /></td></tr>
</table>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False" />
<asp:ImageButton id="btnSearch" runat="server" Visible="False" /> <asp:Label id="lblNum" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="xsjfdj.aspx">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" Visible="False" />
</form>
</body></html>
