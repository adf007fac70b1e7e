<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.jxs_cjlr_kc" %>
<html><head><title>进修生成绩录入(按开课班)</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 学期:<asp:DropDownList id="droxq" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="drpkc" runat="server" AutoPostBack="True" /> 班级:<asp:DropDownList id="drpbj" runat="server" AutoPostBack="True" />
<asp:TextBox id="txtkcbh" runat="server" Visible="False" /><asp:TextBox id="txtkcmc" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">检查</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" /><asp:Label id="lblcj" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:BoundColumn DataField="lb" HeaderText="类别" />
<asp:TemplateColumn HeaderText="修读学期"><ItemTemplate><asp:Label id="lblxxxq" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "xxxq") %>' /><asp:DropDownList id="drpxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="选课号" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
