<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjlr_sjk" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>学历生实践课成绩录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br>
学号:<asp:TextBox id="txtxh" runat="server" Width="90" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" /> <asp:Label id="lblcj" runat="server" /><asp:Label id="lblcjv" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:TemplateColumn HeaderText="学期"><ItemTemplate><asp:Label id="Label2" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dqxq") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="成绩"><ItemTemplate><asp:Label id="lblcjv" runat="server" Visible="False" Text='<%# DataBinder.Eval(Container.DataItem, "cj") %>' /><asp:DropDownList id="drosjhj" runat="server"><asp:ListItem Value="50.0">未通过</asp:ListItem><asp:ListItem Value="60.0">合格</asp:ListItem><asp:ListItem Value="70.0">中等</asp:ListItem><asp:ListItem Value="80.0">良好</asp:ListItem><asp:ListItem Value="90.0">优秀</asp:ListItem></asp:DropDownList></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="备注"><ItemTemplate><asp:TextBox id="txtBZ" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "bz") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
