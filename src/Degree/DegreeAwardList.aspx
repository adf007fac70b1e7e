<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeAwardList" %>
<html><head><title>硕士学位授予公示名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位委员会:<asp:DropDownList id="CommitteeList" runat="server" />
年度:<asp:DropDownList id="YearList" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="BatchList" runat="server" />
学位类型:<asp:DropDownList id="DegreeTypeList" runat="server" />
<asp:Button id="Button1" runat="server" Text="查询" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="lwtm" HeaderText="学位论文题目" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
