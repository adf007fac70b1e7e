<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.StudentDisciplineStatistics" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<html><head><title>学生违纪处分统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" />
处分类别:<asp:DropDownList id="droTJ" runat="server" />
处分日期:<asp:TextBox id="txtRqb" runat="server" />-<asp:TextBox id="txtRqe" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="cf" HeaderText="处分类别" />
<asp:BoundColumn DataField="cfyy" HeaderText="处分原因" />
<asp:BoundColumn DataField="cfwh" HeaderText="处分文号" />
<asp:BoundColumn DataField="cfrq" HeaderText="处分日期" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:BoundColumn DataField="cxrq" HeaderText="撤销日期" />
<asp:BoundColumn DataField="cxwh" HeaderText="撤销文号" />
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
