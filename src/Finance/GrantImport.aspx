<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Finance.GrantImport" %>
<%@ Register TagPrefix="igtbl" Namespace="Infragistics.WebUI.UltraWebGrid" Assembly="Infragistics.WebUI" %>
<html><head><title>助学金导入</title></head>
<body>
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
数据文件(ACCESS/EXCEL/DBF/XML) <input id="upFile" type="file" runat="server" />
<asp:ImageButton id="btnInsert" runat="server" AlternateText="导入" /> <asp:ImageButton id="btnClear" runat="server" AlternateText="清空" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
<asp:ValidationSummary id="ValidationSummary1" runat="server" />
<igtbl:UltraWebGrid id="dgData1" runat="server" />
</form>
</body></html>
