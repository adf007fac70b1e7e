<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentLoan.zxdkhz" %>
<html><head><title>助学贷款汇总</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系 <asp:DropDownList id="drpyx" runat="server" /> 年度 <asp:DropDownList id="drpnd" runat="server" /> 年级 <asp:DropDownList id="drpnj" runat="server" /> <input id="Image3" type="image" alt="查询" runat="server" />
<asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:BoundColumn DataField="nj" HeaderText="年级" />
<asp:BoundColumn DataField="rs" HeaderText="人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
