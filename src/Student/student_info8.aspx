<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Student.student_info8" %>
<%@ Register TagPrefix="uc1" TagName="student_infotab" Src="WebUserControl1.ascx" %>
<html><head><title>学生成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:student_infotab id="student_infotab1" runat="server" />
<table>
<tr><td>学号</td><td><asp:Label id="lblxh" runat="server" /></td><td>姓名</td><td><asp:Label id="lblxm" runat="server" /></td></tr>
<tr><td>应修总学分</td><td><asp:Label id="lblyxxf1" runat="server" /></td><td>已修总学分</td><td><asp:Label id="lblyxxf" runat="server" /></td></tr>
<tr><td>已修学位课学分</td><td><asp:Label id="lblxwxf" runat="server" /></td><td>已修非学位课学分</td><td><asp:Label id="lblxxxf" runat="server" /></td></tr>
<tr id="lblsj" runat="server" visible="false"><td><asp:Label id="lbljxsjxf" runat="server">教学实践</asp:Label></td><td><asp:Label id="lblsjxf" runat="server" /></td><td><asp:Label id="lblshsj" runat="server">社会实践</asp:Label></td><td><asp:Label id="lblshsjxf" runat="server" /></td></tr>
<tr id="lblsj1" runat="server" visible="false"><td><asp:Label id="lblxsbg" runat="server">学术报告</asp:Label></td><td><asp:Label id="lblxsbgxf" runat="server" /></td><td></td><td></td></tr>
</table>
<asp:Label id="lblBz" runat="server" /> <asp:Label id="lblzt" runat="server" /> <asp:Label id="lblkt" runat="server" />
<h4>学位课</h4>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xs" HeaderText="学时" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
<h4>非学位课</h4>
<asp:DataGrid id="dgData1" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xs" HeaderText="学时" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
<asp:TextBox id="txtLXDH" runat="server" Visible="False" /><asp:TextBox id="txtSJHM" runat="server" Visible="False" /><asp:TextBox id="txtEMAIL" runat="server" Visible="False" /><asp:TextBox id="txtLXDZ" runat="server" Visible="False" /><asp:TextBox id="txtSSDZ" runat="server" Visible="False" /><asp:TextBox id="txtSSDH" runat="server" Visible="False" />
<asp:TextBox id="txtJTDH" runat="server" Visible="False" /><asp:TextBox id="txtGZDW" runat="server" Visible="False" /><asp:TextBox id="txtJTDZYB" runat="server" Visible="False" /><asp:TextBox id="txtJTDZ" runat="server" Visible="False" /><asp:TextBox id="txtAH" runat="server" Visible="False" /><asp:TextBox id="txtTC" runat="server" Visible="False" />
<asp:ImageButton id="cmdExit" runat="server" AlternateText="返回" CausesValidation="False" />
</form>
</body></html>
