<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.EnrollmentSettingsPage" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="FreeTextBox" %>
<html><head><title>博士招生报名设置</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>博士招生报名设置</h3>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="YearText" ErrorMessage="请输入招生年度!" Display="None" />
<asp:RequiredFieldValidator id="Requiredfieldvalidator3" runat="server" ControlToValidate="EntryTypeList" ErrorMessage="请选择入学季节!" Display="None" />
<table>
<tr><td>招生单位</td><td><asp:Label id="xxmc" runat="server" /></td></tr>
<tr><td>招生年度</td><td><asp:TextBox id="YearText" runat="server" /></td></tr>
<tr><td>入学季节</td><td><asp:DropDownList id="EntryTypeList" runat="server"><asp:ListItem Value="1">春季</asp:ListItem><asp:ListItem Value="2">秋季</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>网上报名开始日期</td><td><igtxt:WebDateTimeEdit id="StartDateEdit" runat="server" /></td></tr>
<tr><td>网上报名截止日期</td><td><igtxt:WebDateTimeEdit id="EndDateEdit" runat="server" /><igtxt:WebDateTimeEdit id="EditDateEdit" runat="server" Visible="False" /></td></tr>
<tr id="ReserveInfoRow1" runat="server"><td>备用信息一</td><td><asp:TextBox id="ReserveInfoText1" runat="server" /></td></tr>
<tr id="ReserveInfoRow2" runat="server"><td>备用信息二</td><td><asp:TextBox id="ReserveInfoText2" runat="server" /></td></tr>
<tr id="ReserveInfoRow3" runat="server"><td>备用信息三</td><td><asp:TextBox id="ReserveInfoText3" runat="server" /></td></tr>
<tr id="ReserveInfoRow4" runat="server"><td>备用信息四</td><td><asp:TextBox id="ReserveInfoText4" runat="server" /></td></tr>
<tr id="NoticeRow" runat="server"><td>报名须知</td><td><FTB:FreeTextBox id="txtnotice" runat="server" /></td></tr>
<tr><td>招生简章</td><td><uc1:HTMLEditor id="txtnr" runat="server" /></td></tr>
</table>
<asp:LinkButton id="btnSave" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
