<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.jffpqkSearch" %>
<html><head><title>学费分配情况查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
缴费年度:<asp:DropDownList id="YearDropDown" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="fpdwmc" HeaderText="分配单位" />
<asp:BoundColumn DataField="fpnd" HeaderText="年级" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="fpbl" HeaderText="比例(%)" />
<asp:BoundColumn DataField="jfje" HeaderText="缴费金额" />
<asp:BoundColumn DataField="fpje" HeaderText="分配金额" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
