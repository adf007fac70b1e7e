<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyInfo11" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../../HTMLEditor.ascx" %>
<html><head><title>导师简历</title></head>
<body><form id="Form1" method="post" runat="server">
导师简历:<br><uc1:HTMLEditor id="ContentEditor" runat="server" /><br>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" Visible="False" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" Visible="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
