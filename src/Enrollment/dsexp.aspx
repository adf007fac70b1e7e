<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dsexp" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="iewc" Namespace="iOfficeWebControls" Assembly="iOfficeWebControls" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>导师信息导出</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
在岗情况:<asp:DropDownList id="drpzzxx" runat="server"><asp:ListItem Value="">--全部--</asp:ListItem><asp:ListItem Value="1">在岗</asp:ListItem><asp:ListItem Value="2">退休</asp:ListItem><asp:ListItem Value="3">调离</asp:ListItem><asp:ListItem Value="4">出国</asp:ListItem><asp:ListItem Value="5">过世</asp:ListItem><asp:ListItem Value="6">其他</asp:ListItem></asp:DropDownList>
导师类别:<asp:DropDownList id="drpdslb" runat="server"><asp:ListItem Value="">--全部--</asp:ListItem><asp:ListItem Value="1">博士生导师</asp:ListItem><asp:ListItem Value="2">硕士生导师</asp:ListItem></asp:DropDownList><br>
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
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" AllowSorting="True" PagerStyle-Visible="False" />
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
