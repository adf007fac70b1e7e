<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.ssscjdprintshz" %>
<html>
<head><title>硕士生成绩单打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
<%-- 华表(Cell)报表控件 --%>
<script type="text/javascript" src="/stubs/Cell/cell.js"></script>
<object id="cWeb" width="100%" height="600"></object>
<script type="text/javascript">
window.onload = function () {
<%= stmp.ToString() %>
};
</script>
</form>
</body>
</html>
