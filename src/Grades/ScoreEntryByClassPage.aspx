<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.ScoreEntryByClassPage" %>
<html><head><title>按开课班录入成绩(其他学生)</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table id="tbl1" runat="server"><tr><td><asp:Image id="Image1" runat="server" Visible="False" />
学期:<asp:Label id="lblCtermname" runat="server" /><asp:Label id="lblCtermcode" runat="server" Visible="False" />
开课班:<asp:DropDownList id="drobj" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">检查成绩</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton>
<asp:TextBox id="txtCJ" runat="server" Visible="False" />
<asp:Label id="lblcj" runat="server" /> <asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
</td></tr></table>
<table id="Table2" runat="server"><tr><td><asp:Image id="Image2" runat="server" Visible="False" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="zydm" HeaderText="专业" />
<asp:BoundColumn DataField="lb" HeaderText="类别" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" Width="50" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="序号" />
</Columns>
</asp:DataGrid>
</td></tr></table>
</form>
</body></html>
