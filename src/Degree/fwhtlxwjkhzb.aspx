<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeCommitteeReportPage" %>
<html><head><title>校学位委员会讨论学位简况表</title></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="YearList" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="BatchList" runat="server" AutoPostBack="True" />
学位类型:<asp:DropDownList id="DegreeTypeList" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="lwtm" HeaderText="论文题目" />
<asp:BoundColumn DataField="cxrs" HeaderText="出席人数" />
<asp:BoundColumn DataField="tyrs" HeaderText="同意人数" />
<asp:BoundColumn DataField="xwsyyf" HeaderText="是否建议授予" />
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
