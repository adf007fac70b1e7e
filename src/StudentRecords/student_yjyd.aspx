<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_yjyd" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>学籍异动</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="Label1" runat="server">学籍异动</asp:Label><br>
<uc1:SearchYx id="SearchYx1" runat="server" />
异动类别:<asp:DropDownList id="dlistyd" runat="server" AutoPostBack="True" />
<asp:Label id="lblnx" runat="server" Visible="False">年限:</asp:Label><asp:DropDownList id="drpnx" runat="server" AutoPostBack="True" Visible="False"><asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem></asp:DropDownList><br>
<asp:Label id="Label2" runat="server">异动日期:</asp:Label><igtxt:WebDateTimeEdit id="txtRq1" runat="server" />至<igtxt:WebDateTimeEdit id="txtRq2" runat="server" />
学号:<asp:TextBox id="txtxh" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:Button id="btnplyd" runat="server" Text="批量异动" /> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblRightID" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowSorting="True" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="ydlb" HeaderText="异动类别" SortExpression="ydlb" />
<asp:BoundColumn DataField="ydrq" HeaderText="异动日期" SortExpression="ydrq" />
<asp:BoundColumn DataField="ydyy" HeaderText="异动原因" />
<asp:BoundColumn DataField="ydwh" HeaderText="异动文号" />
<asp:BoundColumn DataField="tfrq" HeaderText="通知日期" />
<asp:BoundColumn DataField="bz" HeaderText="年限" Visible="False" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="student_yjydAction.aspx?Action=1&amp;id={0}" />
<asp:HyperLinkColumn Text="查看" DataNavigateUrlField="id" DataNavigateUrlFormatString="student_yjydAction.aspx?Action=2&amp;id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<asp:Panel id="Panel1" runat="server" Visible="False"><asp:DataGrid id="dgStudent" runat="server" /></asp:Panel>
</form>
</body></html>
