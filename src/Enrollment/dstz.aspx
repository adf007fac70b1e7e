<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.dstz" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>导师停招</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师停招</b><br>
<asp:RadioButton id="rdowtz" runat="server" GroupName="tz" Text="未停招" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="rdoytz" runat="server" GroupName="tz" Text="已停招" AutoPostBack="True" /><br>
<uc1:SearchYx id="SearchYx1" runat="server" /> 导师编号或姓名:<asp:TextBox id="txtdsinfo" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印停招通知</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15">
<PagerStyle Visible="False" />
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox id="chkSel" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="csrq" HeaderText="出生日期" />
<asp:BoundColumn DataField="sxzy" HeaderText="所学专业" />
<asp:BoundColumn DataField="tzrq" HeaderText="停招日期" />
<asp:TemplateColumn HeaderText="停招"><ItemTemplate><asp:TextBox id="txttzrq" runat="server" Columns="10" /> <asp:LinkButton id="lnkTz" runat="server" CommandName="Update">停招</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="取消停招"><ItemTemplate><asp:LinkButton id="lnkQx" runat="server" CommandName="Delete">取消停招</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form></body></html>
