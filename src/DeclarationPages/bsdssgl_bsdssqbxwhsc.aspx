<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.ReturnedRecordsPage" %>
<html><head><title>博导申请学位办审查</title><script type="text/javascript">function ItemNumKeyPress() { var k = event.keyCode; if ((k < 48 || k > 57) && k != 46) event.returnValue = false; }</script></head>
<body><form id="Form1" method="post" runat="server">
<b>博导申请学位办审查</b> <asp:Label id="lblNum" runat="server" /><br>
申请年度:<asp:DropDownList id="drpnd" runat="server" AutoPostBack="True" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink><br>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid" AllowPaging="True" PageSize="1000">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xw" HeaderText="最高学位" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="fwhbjty" HeaderText="分委会同意" />
<asp:TemplateColumn HeaderText="打回"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update" CausesValidation="False">打回</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
