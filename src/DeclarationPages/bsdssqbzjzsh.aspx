<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bsdssqbzjzsh" %>
<html><head><title>博导申请专家组表决</title><script type="text/javascript">function ItemNumKeyPress() { var k = event.keyCode; if ((k < 48 || k > 57) && k != 46) event.returnValue = false; }</script></head>
<body><form id="Form1" method="post" runat="server">
<b>博导申请专家组表决</b> <asp:Label id="lblNum" runat="server" /><br>
申请年度:<asp:DropDownList id="drpnd" runat="server" AutoPostBack="True" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
总人数:<asp:TextBox id="txtzrs" runat="server" Columns="4" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtzrs" ErrorMessage="请输入总人数">*</asp:RequiredFieldValidator><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtzrs" ValidationExpression="\d+" ErrorMessage="总人数为数字">*</asp:RegularExpressionValidator>
<asp:LinkButton id="cmdRefresh" runat="server" OnClientClick="if (!Page_ClientValidate('')) return false;">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid" AllowPaging="True" PageSize="1000">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xw" HeaderText="最高学位" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:TemplateColumn HeaderText="同意"><ItemTemplate><asp:TextBox id="TextBox1" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="不同意"><ItemTemplate><asp:TextBox id="TextBox2" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="弃权"><ItemTemplate><asp:TextBox id="TextBox3" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
