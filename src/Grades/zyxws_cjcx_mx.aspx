<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.zyxws_cjcx_mx" %>
<html><head><title>专业学位生成绩明细</title></head>
<body>
<form id="Form1" method="post" runat="server">
学号:<asp:Label id="lblxh" runat="server" /> 姓名:<asp:Label id="lblxm" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="LinkButton2" runat="server">关闭</asp:LinkButton>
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
<tr><td>规格化成绩平均分:<asp:Label id="lblgghpjcj" runat="server" /></td><td><asp:Label id="lbsjhjxf" runat="server">社会实践:</asp:Label><asp:Label id="lblsjxf" runat="server" /></td></tr>
<tr><td>开题情况:<asp:Label id="lblkt" runat="server" /></td><td><asp:Label id="lblzt" runat="server" /></td></tr>
</table>
</form>
</body></html>
