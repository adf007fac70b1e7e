<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.student_cfxx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生处分</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
处分:<asp:DropDownList id="dlistcf" runat="server" />
处分日期:<igtxt:WebDateTimeEdit id="txtRq1" runat="server" />至<igtxt:WebDateTimeEdit id="txtRq2" runat="server" />
学号:<asp:TextBox id="txtxh" runat="server" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblRightID" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" AllowSorting="True" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="cf" HeaderText="处分" SortExpression="cf" />
<asp:BoundColumn DataField="cfrq" HeaderText="处分日期" SortExpression="cfrq" />
<asp:BoundColumn DataField="cfyy" HeaderText="处分原因" />
<asp:BoundColumn DataField="cfwh" HeaderText="处分文号" />
<asp:BoundColumn DataField="zfmc" HeaderText="撤消" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="student_jlxxAction.aspx?Action=1&amp;id={0}" />
<asp:HyperLinkColumn Text="查看" DataNavigateUrlField="id" DataNavigateUrlFormatString="student_jlxxAction.aspx?Action=2&amp;id={0}" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
