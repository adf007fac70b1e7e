<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.StudentRecords.xsjfdj" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学生交费登记</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:SearchYx id="SearchYx1" runat="server" />
年级:<asp:DropDownList id="drpnj" runat="server" /> 年度:<asp:DropDownList id="drpnd" runat="server" /><asp:TextBox id="txtnd" runat="server" Visible="False" />
费用类别:<asp:DropDownList id="drpfylb" runat="server" /><br>
单据号:<asp:TextBox id="txtdjh" runat="server" /> 学号:<asp:TextBox id="txtxh" runat="server" />
<asp:RadioButton id="rdoxls" runat="server" GroupName="xsfl" Text="学历生" AutoPostBack="True" /><asp:RadioButton id="rdozyxws" runat="server" GroupName="xsfl" Text="专业学位生" AutoPostBack="True" />
<asp:RadioButton id="rdosh" runat="server" GroupName="sh" Visible="False" /><asp:RadioButton id="rdosh1" runat="server" GroupName="sh" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" AllowSorting="True" PagerStyle-Visible="False" DataKeyField="id">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" SortExpression="zymc" />
<asp:BoundColumn DataField="pylb" HeaderText="培养类别" />
<asp:BoundColumn DataField="dsxm" HeaderText="导师" />
<asp:BoundColumn DataField="jfje" HeaderText="交费金额" SortExpression="jfje" />
<asp:BoundColumn DataField="nd" HeaderText="年度" SortExpression="nd" />
<asp:BoundColumn DataField="fylb" HeaderText="费用类别" />
<asp:BoundColumn DataField="bx" HeaderText="是否减免" />
<asp:BoundColumn DataField="jfrq" HeaderText="交费日期" DataFormatString="{0:yyyy-MM-dd}" SortExpression="jfrq" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:BoundColumn DataField="fkfs" HeaderText="付款方式" />
<asp:HyperLinkColumn Text="修改" DataNavigateUrlField="id" DataNavigateUrlFormatString="xsjfdjedit.aspx?id={0}" HeaderText="修改" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
