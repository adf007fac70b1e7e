<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.PublishAdmissionInfoAdd" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<html><head><title>招生简章发布</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<h3>招生简章发布</h3>
<asp:ValidationSummary id="valSum" runat="server" ShowMessageBox="True" ShowSummary="False" />
<asp:TextBox id="txtid" runat="server" Visible="False" />
<table>
<tr><td>标题</td><td><asp:TextBox id="txtbt" runat="server" /><asp:RequiredFieldValidator id="ReqName" runat="server" ControlToValidate="txtbt" ErrorMessage="请输入标题" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>发布单位</td><td><asp:TextBox id="txtfbdw" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator4" runat="server" ControlToValidate="txtfbdw" ErrorMessage="请输入发布单位" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>发布日期</td><td><asp:TextBox id="txtfbrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator2" runat="server" ControlToValidate="txtfbrq" ErrorMessage="请输入发布日期" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>截止日期</td><td><asp:TextBox id="txtjzrq" runat="server" /><asp:RequiredFieldValidator id="Requiredfieldvalidator1" runat="server" ControlToValidate="txtjzrq" ErrorMessage="请输入截止日期" Display="Dynamic">*</asp:RequiredFieldValidator></td></tr>
<tr><td>内容</td><td><uc1:HTMLEditor id="HTMLEditor1" runat="server" /></td></tr>
<tr><td>附件</td><td><input id="filefj" type="file" runat="server" /></td></tr>
</table>
<asp:LinkButton id="cmdAdd" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</form>
</body></html>
