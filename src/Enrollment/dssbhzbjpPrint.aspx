<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dssbhzbjpPrint" %>
<html><head><title>导师申请表决汇总</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师申请表决汇总</b> <asp:Label id="lblNum" runat="server" /><br>
分委员会:<asp:DropDownList id="DegreeProgramDropDown" runat="server" AutoPostBack="True" />
导师类别:<asp:DropDownList id="SupervisorTypeDropDown" runat="server" AutoPostBack="True"><asp:ListItem Value="硕士">硕士</asp:ListItem><asp:ListItem Value="博士">博士</asp:ListItem></asp:DropDownList>
年度:<asp:DropDownList id="YearDropDown" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="申请人代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="fwhbjty" HeaderText="同意" />
<asp:BoundColumn DataField="fwhbjbty" HeaderText="不同意" />
<asp:BoundColumn DataField="fwhbjqq" HeaderText="弃权" />
</Columns>
</asp:DataGrid>
</form></body></html>
