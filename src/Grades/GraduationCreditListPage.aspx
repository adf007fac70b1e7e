<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.GraduationCreditListPage" %>
<html><head><title>毕业学分不及格学生名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>毕业学分不及格学生名单</h3>
</form>
</body></html>
