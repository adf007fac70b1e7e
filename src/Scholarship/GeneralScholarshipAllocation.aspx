<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scholarship.GeneralScholarshipAllocation" %>
<html><head><title>普通奖学金分配</title></head>
<body>
<form id="Form1" method="post" runat="server">
分配年度:<asp:TextBox id="YearBox" runat="server" /> 年级:<asp:DropDownList id="dronj" runat="server" />
学生分类:<asp:DropDownList id="StudentTypeDrop" runat="server"><asp:ListItem Value="10">硕士</asp:ListItem><asp:ListItem Value="11">博士</asp:ListItem></asp:DropDownList>
<asp:DropDownList id="AwardTypeDrop" runat="server" Visible="False" /><asp:DropDownList id="SchoolDrop" runat="server" Visible="False" /><asp:DropDownList id="drpCode1" runat="server" Visible="False" /><asp:TextBox id="txtxhValue" runat="server" Visible="False" /><asp:DropDownList id="drpCode2" runat="server" Visible="False" /><asp:TextBox id="StudentNameBox" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <input id="Image1" type="image" alt="分配" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="fpnd" HeaderText="分配年度" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="gznx" HeaderText="年限" />
<asp:BoundColumn DataField="jxjlb" HeaderText="奖学金类别" />
<asp:BoundColumn DataField="jxjje" HeaderText="金额" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
