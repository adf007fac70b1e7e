<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.py_ywfbztj" %>
<html>
<head><title>导师培养业务费统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:TextBox id="txtnd" runat="server" Columns="6" />
院系:<asp:DropDownList id="drpyx" runat="server" />
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="ynjjf" HeaderText="一年级经费" />
<asp:BoundColumn DataField="enjjf" HeaderText="二年级经费" />
<asp:BoundColumn DataField="snjjf" HeaderText="三年级经费" />
<asp:BoundColumn DataField="lhpyjf" HeaderText="联合培养经费" />
<asp:BoundColumn DataField="zjf" HeaderText="总经费" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
