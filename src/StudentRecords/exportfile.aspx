<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.exportfile" %>
<html><head><title>下载文件</title></head>
<body><form id="Form1" method="post" runat="server"></form></body></html>
