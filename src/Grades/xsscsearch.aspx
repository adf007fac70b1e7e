<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xsscsearch" %>
<html><head><title>已删除成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:TextBox id="StudentIdBox" runat="server" Visible="False" /><asp:TextBox id="CourseCodeBox" runat="server" Visible="False" /><asp:DropDownList id="TermDropDown" runat="server" Visible="False" /><asp:Label id="lblkcmc" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" visible="false" />
<asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server" Visible="False">刷新</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:TemplateColumn HeaderText="学号"><ItemTemplate><asp:Label id="lblid" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "id") %>' /><asp:Label id="lblxh" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "kcbh") %>' /><%# DataBinder.Eval(Container.DataItem, "xh") %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xwk1" HeaderText="学位课" />
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:Label id="lblxxxq" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton3" runat="server" CommandName="Edit">还原</asp:LinkButton> <asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">清空</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
