<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.PendingReviewPage" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchZy" Src="../SearchZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>培养计划导师审核</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchZy id="SearchZy1" runat="server" /> <uc1:SearchNj id="SearchNj1" runat="server" /><br />
<uc1:SeachSel id="SeachSel1" runat="server" /><br /><uc1:SeachSel id="SeachSel2" runat="server" /><br />
<asp:RadioButton id="rdows" runat="server" GroupName="sh" Text="未审核" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoys" runat="server" GroupName="sh" Text="已审核" AutoPostBack="True" />
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xslbmc" HeaderText="学生类别" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="rxrq" HeaderText="入学日期" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
<asp:HyperLinkColumn HeaderText="培养计划" Text="查看" DataNavigateUrlField="xh" DataNavigateUrlFormatString="pyjhcx_yxms.aspx?id={0}&amp;returnUrl=pyjh_dssh.aspx" />
<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:LinkButton id="lnkSh" runat="server" CommandName="Update">审核通过</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="取消"><ItemTemplate><asp:LinkButton id="lnkQx" runat="server" CommandName="Delete">取消审核</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
