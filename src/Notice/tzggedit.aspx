<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" Inherits="Gmis.Notice.tzggedit" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="FTB" Namespace="FreeTextBoxControls" Assembly="FreeTextBox" %>
<html><head><title>发布通知公告</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="tzgglist.aspx">返回</asp:HyperLink>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<table>
<tr><td>标题</td><td><asp:TextBox id="txttm" runat="server" Width="400" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txttm" ErrorMessage="标题不可为空">*</asp:RequiredFieldValidator></td></tr>
<tr><td>内容</td><td><FTB:FreeTextBox id="txtnr" runat="server" Rows="10" Width="500" /></td></tr>
<tr><td>截止日期</td><td><igtxt:WebDateTimeEdit id="txtjzrq" runat="server" /></td></tr>
<tr><td>附件</td><td><input id="imgfile" type="file" runat="server" /><asp:TextBox id="txtfwyj" runat="server" ReadOnly="True" Visible="False" /> <asp:HyperLink id="HyperLink2" runat="server" Visible="False" Target="_blank">查看</asp:HyperLink> <asp:LinkButton id="LinkButton1" runat="server" Visible="False" CausesValidation="False">更换</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server" Visible="False" CausesValidation="False">删除</asp:LinkButton></td></tr>
</table>
<div style="display:none"><asp:TextBox id="txtid" runat="server" /><FTB:FreeTextBox id="txtContext" runat="server" /></div>
</form>
</body></html>
