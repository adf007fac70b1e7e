<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.ssdssqbyjsysh" %>
<html><head><title>硕士生指导教师申请 学位委员会表决</title><script type="text/javascript">function ItemNumKeyPress(){ if (event.keyCode<48 || event.keyCode>57) event.returnValue=false; }</script></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnd" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
学位委员会总人数:<asp:TextBox id="txtzrs" runat="server" Columns="3" /><asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="txtzrs" ErrorMessage="请输入总人数">*</asp:RequiredFieldValidator><asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="txtzrs" ValidationExpression="\d+" ErrorMessage="总人数须为数字">*</asp:RegularExpressionValidator>
<asp:LinkButton id="cmdRefresh" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="用户代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="xw" HeaderText="最高学位" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="fwhbjty" HeaderText="分委会同意" />
<asp:BoundColumn DataField="fwhbjrs" HeaderText="分委会人数" />
<asp:TemplateColumn HeaderText="同意"><ItemTemplate><asp:TextBox id="TextBox1" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="不同意"><ItemTemplate><asp:TextBox id="TextBox2" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="弃权"><ItemTemplate><asp:TextBox id="TextBox3" runat="server" Columns="3" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
