<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.jsbjpPrint" %>
<html><head><title>导师表决票打印</title><script type="text/javascript">function ItemNumKeyPress(){ if (event.keyCode<48 || event.keyCode>57) event.returnValue=false; }</script></head>
<body>
<form id="Form1" method="post" runat="server">
分委员会:<asp:DropDownList id="drpxwhdm" runat="server" AutoPostBack="True" /> 院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" /> 导师类别:<asp:DropDownList id="drpdslb" runat="server" AutoPostBack="True"><asp:ListItem>硕士</asp:ListItem><asp:ListItem>博士</asp:ListItem></asp:DropDownList> 年度:<asp:DropDownList id="drpnd" runat="server" AutoPostBack="True" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="用户代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="fwhbjty" HeaderText="分委会同意" /><asp:BoundColumn DataField="fwhbjrs" HeaderText="分委会人数" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
