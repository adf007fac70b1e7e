<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.jfmxSearch" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>缴费明细查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:RadioButton id="rdosh" runat="server" GroupName="jf" Text="已缴费" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdosh1" runat="server" GroupName="jf" Text="欠费" AutoPostBack="True" /><br>
<asp:RadioButton id="rdoxls" runat="server" GroupName="lb" Text="学历生" AutoPostBack="True" />
<asp:RadioButton id="rdozyxws" runat="server" GroupName="lb" Text="专业学位生" AutoPostBack="True" /><br>
<uc1:SearchYx id="SearchYx1" runat="server" />
年级:<asp:DropDownList id="drpnj" runat="server" /> 年度:<asp:DropDownList id="drpnd" runat="server" /> 费用类别:<asp:DropDownList id="drpfylb" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:BoundColumn DataField="jfrq" HeaderText="缴费日期" />
<asp:BoundColumn DataField="jfje" HeaderText="缴费金额" />
<asp:BoundColumn DataField="fylb" HeaderText="费用类别" />
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
