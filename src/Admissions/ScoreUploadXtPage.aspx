<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.ScoreUploadXtPage" %>
<html><head><title>统考初试成绩上传</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
<h3>统考初试成绩上传</h3>
数据文件(ACCESS/EXCEL/DBF/XML) <input id="file1" type="file" runat="server" />
<asp:Button id="UploadButton" runat="server" Text="上传" />
</form>
</body></html>
