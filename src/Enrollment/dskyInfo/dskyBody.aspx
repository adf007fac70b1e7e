<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dskyInfo.dskyBody" %>
<html><head><title>导师科研信息</title></head>
<body>请在左边选择要填写的项目。</body></html>
