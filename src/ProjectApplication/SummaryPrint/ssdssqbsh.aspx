<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ProjectApplication.SummaryPrint.ssdssqbsh" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>硕士生指导教师申请 批准</title><script type="text/javascript">function ItemNumKeyPress(){ if (event.keyCode<48 || event.keyCode>57) event.returnValue=false; }</script></head>
<body>
<form id="Form1" method="post" runat="server">
年度:<asp:DropDownList id="drpnd" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
批准日期:<asp:TextBox id="txtFDate" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">保存</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="10" DataKeyField="userid">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="用户代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="xw" HeaderText="最高学位" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="fwhbjty" HeaderText="分委会同意" />
<asp:BoundColumn DataField="bjty" HeaderText="学位委员会同意" />
<asp:BoundColumn DataField="bjrs" HeaderText="学位委员会人数" />
<asp:TemplateColumn HeaderText="导师编号"><ItemTemplate><asp:TextBox id="TextBox1" runat="server" Columns="8" /></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn Text="审批" DataNavigateUrlField="userid" DataNavigateUrlFormatString="ssdssqbshedit.aspx?id={0}" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
