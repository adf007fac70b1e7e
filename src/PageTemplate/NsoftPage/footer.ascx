<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.PageTemplate.NsoftPage.footer" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>footer</title></head>
<body style="margin:2px;text-align:center;font-size:12px"><%= Nsoft.Common.PageBase.ApplicationTitle %>研究生管理系统</body>
</html>
