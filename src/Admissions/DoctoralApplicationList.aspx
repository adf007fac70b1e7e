<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Admissions.DoctoralApplicationList" %>
<%@ Register TagPrefix="igtxt" Namespace="Infragistics.WebUI.WebDataInput" Assembly="Infragistics.WebUI" %>
<html><head><title>博士网上报名信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>博士网上报名信息</h3>
<table>
<tr><td>报考院系</td><td><asp:DropDownList id="drpCollege" runat="server" AutoPostBack="True"></asp:DropDownList></td><td>报考专业</td><td><asp:DropDownList id="drpMajor" runat="server"></asp:DropDownList></td></tr>
<tr><td>报名号</td><td><asp:TextBox id="txtApplicantId" runat="server" /></td><td>证件号码</td><td><asp:TextBox id="txtIdCardNo" runat="server" /></td></tr>
<tr><td>申请日期</td><td colspan="3"><igtxt:WebDateTimeEdit id="txtApplyStartTime" runat="server" /> 至 <igtxt:WebDateTimeEdit id="txtApplyEndTime" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" /></td></tr>
</table>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server" Visible="False">新增</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid" AllowPaging="True" PageSize="20">
<Columns>
<asp:BoundColumn DataField="userid" HeaderText="报名号" />
<asp:HyperLinkColumn DataTextField="xm" HeaderText="姓名" DataNavigateUrlField="userid" DataNavigateUrlFormatString="bsbmxxview.aspx?id={0}" Target="_blank" />
<asp:HyperLinkColumn Text="修改" HeaderText="修改" DataNavigateUrlField="userid" DataNavigateUrlFormatString="bsbmxxedit.aspx?id={0}" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="报考院系" />
<asp:BoundColumn DataField="zjhm" HeaderText="证件号码" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="bkbdxm" HeaderText="报考博导" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
