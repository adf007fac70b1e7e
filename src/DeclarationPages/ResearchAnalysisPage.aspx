<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.ResearchAnalysisPage" %>
<%@ Register TagPrefix="uc1" TagName="bsdssqbTab" Src="bsdssgl_bsdssqbTab.ascx" %>
<%@ Register TagPrefix="uc1" TagName="HTMLEditor" Src="../HTMLEditor.ascx" %>
<html><head><title>主要研究方向</title></head>
<body><form id="Form1" method="post" runat="server">
<uc1:bsdssqbTab id="bsdssqbTab1" runat="server" />
<b>主要研究方向</b><br>
<uc1:HTMLEditor id="HTMLEditor1" runat="server" /><br>
完成及在研项目:<br><asp:TextBox id="CompletedProjectBox" runat="server" TextMode="MultiLine" Columns="60" Rows="4" /><br>
<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="保存" />
<asp:ImageButton id="cmdSaveExi" runat="server" AlternateText="保存退出" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
</form></body></html>
