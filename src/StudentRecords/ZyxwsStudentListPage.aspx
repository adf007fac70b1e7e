<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.ZyxwsStudentListPage" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="iewc" Namespace="iOfficeWebControls" Assembly="iOfficeWebControls" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>专业学位研究生名单导出</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
<asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1" Selected="True">在籍</asp:ListItem><asp:ListItem Value="2">出档</asp:ListItem>
</asp:RadioButtonList><br>
<uc1:SeachSel id="SeachSel1" runat="server" /><br>
<uc1:SeachSel id="SeachSel2" runat="server" /><br>
<uc1:SeachSel id="SeachSel3" runat="server" /><br>
<uc1:SeachSel id="SeachSel4" runat="server" /><br>
<uc1:SeachSel id="SeachSel5" runat="server" /><br>
<uc1:SeachSel id="SeachSel6" runat="server" /><br>
导出字段:<asp:CheckBox id="CheckBox1" runat="server" Text="全选" AutoPostBack="True" />
<iewc:CheckedListBox id="chkSelField" runat="server" DataTextField="fieldname" DataValueField="field" RepeatColumns="6" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True" PagerStyle-Visible="False" />
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
