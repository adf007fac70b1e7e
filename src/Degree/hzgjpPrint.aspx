<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.hzgjpPrint" %>
<html><head><title>汇总表决票打印</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="DropYear" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="DropPc" runat="server" />
学位类型:<asp:DropDownList id="cboXWLX" runat="server" />
<asp:DropDownList id="DropDocNo" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:Label id="Label1" runat="server">汇总表决票</asp:Label> <asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="synd" HeaderText="年度" />
<asp:BoundColumn DataField="pc" HeaderText="批次" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
