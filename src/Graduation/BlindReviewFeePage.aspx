<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.BlindReviewFeePage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>盲审费用表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" Visible="False" /><uc1:SearchNj id="SearchNj1" runat="server" Visible="False" />
登记日期:<asp:TextBox id="StartDateTextBox" runat="server" />至<asp:TextBox id="EndDateTextBox" runat="server" />
<input id="Image2" type="image" alt="查询" runat="server" /> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="单位代码" />
<asp:BoundColumn DataField="ssdwmc" HeaderText="送审单位" />
<asp:BoundColumn DataField="sslws" HeaderText="硕士论文数" />
<asp:BoundColumn DataField="bslws" HeaderText="博士论文数" />
<asp:BoundColumn DataField="psglfy" HeaderText="评审管理费" />
<asp:BoundColumn DataField="hf" HeaderText="汇费" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
