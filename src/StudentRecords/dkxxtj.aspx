<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.dkxxtj" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>贷款信息统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br>
贷款类型:<asp:DropDownList id="droTJ" runat="server"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">当地贷款</asp:ListItem><asp:ListItem Value="2">到校贷款</asp:ListItem></asp:DropDownList>
贷款日期:<igtxt:WebDateTimeEdit id="txtRqb" runat="server" />至<igtxt:WebDateTimeEdit id="txtRqe" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" SortExpression="xsmc" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="dkje" HeaderText="贷款金额" SortExpression="dkje" />
<asp:BoundColumn DataField="dkksrq" HeaderText="开始日期" SortExpression="dkksrq" />
<asp:BoundColumn DataField="dkjzrq" HeaderText="截止日期" SortExpression="dkjzrq" />
<asp:BoundColumn DataField="nd1" HeaderText="年度1" />
<asp:BoundColumn DataField="nd1je" HeaderText="金额1" />
<asp:BoundColumn DataField="nd2" HeaderText="年度2" />
<asp:BoundColumn DataField="nd2je" HeaderText="金额2" />
<asp:BoundColumn DataField="nd3" HeaderText="年度3" />
<asp:BoundColumn DataField="nd3je" HeaderText="金额3" />
<asp:BoundColumn DataField="dklx" HeaderText="贷款类型" />
<asp:BoundColumn DataField="dkyy" HeaderText="贷款原因" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
