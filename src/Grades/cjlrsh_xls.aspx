<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.cjlrsh_xls" %>
<html><head><title>成绩录入审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" />
学期:<asp:DropDownList id="droxq" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="drpkc" runat="server" AutoPostBack="True" />
班级:<asp:DropDownList id="drpbj" runat="server" AutoPostBack="True" />
<asp:TextBox id="txtkcbh" runat="server" Visible="False" /><asp:TextBox id="txtkcmc" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton3" runat="server">审核通过</asp:LinkButton> <asp:LinkButton id="Linkbutton4" runat="server">撤消审核</asp:LinkButton>
<asp:Label id="lblcj" runat="server" /> <asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="cjsx" HeaderText="考试类型" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" ReadOnly="True" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:DropDownList id="drpCJ" runat="server" Enabled="False" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="shzt" HeaderText="审核状态" />
<asp:BoundColumn DataField="cj" HeaderText="分数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
