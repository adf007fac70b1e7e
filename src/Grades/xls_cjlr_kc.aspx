<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjlr_kc" %>
<html><head><title>按开课班录入成绩</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系 <asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 学期 <asp:DropDownList id="droxq" runat="server" AutoPostBack="True" />
课程 <asp:DropDownList id="drpkc" runat="server" AutoPostBack="True" /> 开课班 <asp:DropDownList id="drpbj" runat="server" AutoPostBack="True" />
<asp:TextBox id="txtkcbh" runat="server" Visible="False" /><asp:TextBox id="txtkcmc" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <input id="Image1" type="image" alt="删除" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">平均成绩</asp:LinkButton> <asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" /><asp:Label id="lblcj" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:TextBox id="txtCJ" runat="server" Width="50" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="等级"><ItemTemplate><asp:DropDownList id="drpCJ" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="id" HeaderText="编号" />
<asp:BoundColumn DataField="cj" HeaderText="原成绩" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
