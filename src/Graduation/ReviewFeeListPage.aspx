<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.ReviewFeeListPage" %>
<html><head><title>外审单位汇费清单</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="ScoreTitleLabel" runat="server">外审单位汇费清单</asp:Label> <asp:DropDownList id="UnitDropDown" runat="server" Visible="False" />
登记日期:<asp:TextBox id="StartDateTextBox" runat="server" />至<asp:TextBox id="EndDateTextBox" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="Linkbutton1" runat="server">打印结算单</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:TemplateColumn HeaderText="打印"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="dwmc" HeaderText="单位名称" />
<asp:BoundColumn DataField="skrxm" HeaderText="收款人" />
<asp:BoundColumn DataField="yzbm" HeaderText="邮政编码" />
<asp:BoundColumn DataField="skrdz" HeaderText="收款人地址" />
<asp:BoundColumn DataField="hkje" HeaderText="汇款金额" />
<asp:BoundColumn DataField="hf" HeaderText="汇费" />
<asp:BoundColumn DataField="wsdwdm" HeaderText="单位代码" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
