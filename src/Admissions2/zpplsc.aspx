<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions2.zpplsc" %>
<html><head><title>照片批量上传</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
照片文件(其所在目录下的文件均以此文件上传) <input id="upFile" type="file" runat="server" />
<asp:ImageButton id="btnInsert" runat="server" AlternateText="上传" /> <asp:LinkButton id="cmdExit" runat="server" CausesValidation="False">返回</asp:LinkButton>
</form>
</body></html>
