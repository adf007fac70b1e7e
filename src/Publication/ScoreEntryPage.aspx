<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Publication.ScoreEntryPage" %>
<html><head><title>进修生成绩录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 班级:<asp:DropDownList id="drpbj" runat="server" /> 学期:<asp:DropDownList id="drpxq" runat="server" /><br />
课程编号:<asp:TextBox id="txtkcbh" runat="server" /> <asp:Label id="lblkcmc" runat="server" />
修读学期:<asp:DropDownList id="drpxxxq" runat="server"><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem><asp:ListItem Value="4">4</asp:ListItem></asp:DropDownList>
学位课:<asp:DropDownList id="drpxwk" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:DropDownList>
任课教师:<asp:TextBox id="txtrkjs" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server" Visible="False">检查</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
