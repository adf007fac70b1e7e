<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Degree.DegreeRosterPrint" %>
<html><head><title>学位证书名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位类型:<asp:DropDownList id="cboXWLX" runat="server" />
年度:<asp:DropDownList id="drond" runat="server" AutoPostBack="True" />
批次:<asp:DropDownList id="dropc" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblRightID" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="xwzh" HeaderText="学位证号" />
<asp:BoundColumn DataField="xwlx" HeaderText="学位类型" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="mlmc" HeaderText="门类" />
<asp:BoundColumn DataField="sxwrq" HeaderText="授学位日期" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="jg" HeaderText="籍贯" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系代码" />
<asp:BoundColumn DataField="qs" HeaderText="签收" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
