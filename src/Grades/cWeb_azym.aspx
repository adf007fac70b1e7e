<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.cWeb_azym" %>
<html><head><title>打印控件安装</title></head>
<body>
<form id="Form1" method="post" runat="server">
<%-- 华表(Cell)报表控件: 浏览器打开本页时安装 --%>
<script type="text/javascript" src="/stubs/Cell/cell.js"></script>
<object id="cWeb" width="0" height="0"></object>
<p>打印控件安装完成后，关闭本窗口，返回成绩录入页面打印。</p>
</form>
</body></html>
