<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dsInfo" %>
<html><head><title>导师科研信息</title></head>
<body><form id="Form1" runat="server"></form></body></html>
