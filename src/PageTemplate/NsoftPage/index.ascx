<%@ Control Language="C#" AutoEventWireup="false" Inherits="Gmis.PageTemplate.NsoftPage.index" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8"><title>index</title></head>
<body>
	<h3>欢迎使用<%= Nsoft.Common.PageBase.ApplicationTitle %>研究生管理系统</h3>
	<p>请从上方选择模块, 再从左侧菜单选择功能。</p>
</body>
</html>
