<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjcx_mx1" %>
<html><head><title>学生成绩明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:Label id="lblxh" runat="server" /> 姓名:<asp:Label id="lblxm" runat="server" /> 专业:<asp:Label id="lblzy" runat="server" /> 导师:<asp:Label id="lblds" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">关闭</asp:LinkButton>
<h4>学位课</h4>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" /><asp:BoundColumn DataField="kcmc" HeaderText="课程名称" /><asp:BoundColumn DataField="kcxf" HeaderText="学分" /><asp:BoundColumn DataField="xxxq" HeaderText="修读学期" /><asp:BoundColumn DataField="cj" HeaderText="成绩" /><asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
<h4>非学位课</h4>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" /><asp:BoundColumn DataField="kcmc" HeaderText="课程名称" /><asp:BoundColumn DataField="kcxf" HeaderText="学分" /><asp:BoundColumn DataField="xxxq" HeaderText="修读学期" /><asp:BoundColumn DataField="cj" HeaderText="成绩" /><asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
<table>
<tr><td>应修总学分:<asp:Label id="lblyxxf1" runat="server" /></td><td>已修总学分:<asp:Label id="lblyxxf" runat="server" /></td></tr>
<tr><td>已修学位课学分:<asp:Label id="lblxwxf" runat="server" /></td><td>已修非学位课学分:<asp:Label id="lblxxxf" runat="server" /></td></tr>
<tr id="lblsj" runat="server" visible="false"><td><asp:Label id="lbljxsjxf" runat="server">教学实践:</asp:Label><asp:Label id="lblsjxf" runat="server" /></td><td><asp:Label id="lblshsj" runat="server">社会实践:</asp:Label><asp:Label id="lblshsjxf" runat="server" /></td></tr>
<tr id="lblsj1" runat="server" visible="false"><td colspan="2"><asp:Label id="lblxsbg" runat="server">学术报告:</asp:Label><asp:Label id="lblxsbgxf" runat="server" /></td></tr>
<tr><td>开题情况:<asp:Label id="lblkt" runat="server" /></td><td><asp:Label id="lblzt" runat="server" /></td></tr>
</table>
<asp:Label id="lblBz" runat="server">备注: 博士生的实践环节与学术报告另列。</asp:Label>
</form>
</body></html>
