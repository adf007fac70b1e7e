<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.qt_cjlr_kc" %>
<html><head><title>其他学生按开课班录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="drpkc" runat="server" AutoPostBack="True" />
班级:<asp:DropDownList id="drpbj" runat="server" />
<asp:TextBox id="txtkcbh" runat="server" Visible="False" /><asp:TextBox id="txtkcmc" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">检查成绩</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton>
<asp:Label id="lblcj" runat="server" /> <asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="zydm" HeaderText="专业" />
<asp:BoundColumn DataField="lb" HeaderText="类别" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="序号" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
