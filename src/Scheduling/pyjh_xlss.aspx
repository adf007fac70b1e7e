<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyjh_xlss" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>学历硕士培养计划</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYxZy id="SearchYxZy1" runat="server" /><br />
<uc1:SeachSel id="SeachSel1" runat="server" /><br /><uc1:SeachSel id="SeachSel2" runat="server" /><br />
<asp:RadioButton id="rdotj" runat="server" GroupName="tj" Text="已提交培养计划" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdowtj" runat="server" GroupName="tj" Text="未提交培养计划" AutoPostBack="True" />
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton>
<asp:LinkButton id="Linkbutton1" runat="server">导出所选学生的培养计划</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" PagerStyle-Visible="False">
<Columns>
<asp:TemplateColumn HeaderText="选"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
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
<asp:HyperLinkColumn HeaderText="培养计划" Text="查看" DataNavigateUrlField="xh" DataNavigateUrlFormatString="pyjhcx_yxms.aspx?id={0}&amp;returnUrl=pyjh_xlss.aspx" />
<asp:HyperLinkColumn HeaderText="培养计划" Text="院系查看" DataNavigateUrlField="xh" DataNavigateUrlFormatString="pyjhcx_yxms.aspx?id={0}&amp;returnUrl=pyjh_xlss.aspx" Visible="False" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body>
</html>
