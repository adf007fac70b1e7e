<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.WorkUnitRefundPage" %>
<html><head><title>博导外审汇款清单</title></head>
<body><form id="Form1" method="post" runat="server">
<b>博导外审汇款清单</b> <asp:Label id="lblNum" runat="server" /> <asp:Label id="TotalLabel" runat="server" /><br>
申请年度:<asp:DropDownList id="YearDropDown" runat="server" AutoPostBack="True" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton2" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="wsdwdm" HeaderText="单位代码" />
<asp:BoundColumn DataField="dwmc" HeaderText="单位名称" />
<asp:BoundColumn DataField="hkje" HeaderText="汇款金额" />
<asp:BoundColumn DataField="yzbm" HeaderText="邮政编码" />
<asp:BoundColumn DataField="skrxm" HeaderText="收款人" />
<asp:BoundColumn DataField="skrdz" HeaderText="收款人地址" />
<asp:BoundColumn DataField="hf" HeaderText="汇费" />
</Columns>
</asp:DataGrid>
</form></body></html>
