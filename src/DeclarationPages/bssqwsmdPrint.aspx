<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DeclarationPages.bssqwsmdPrint" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>博导申请外审名单</title></head>
<body><form id="Form1" method="post" runat="server">
<b>博导申请外审名单</b> <asp:Label id="lblNum" runat="server" /><br>
<span style="display:none"><uc1:SearchYxZy id="SearchYxZy1" runat="server" /><uc1:SearchNj id="SearchNj1" runat="server" /><asp:TextBox id="txtxh" runat="server" /><asp:Label id="lblcjv" runat="server" /><asp:Label id="lblcj" runat="server" /></span>
<uc1:SearchYx id="SearchYx1" runat="server" /> 申请年度:<asp:DropDownList id="drpnd" runat="server" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">打印</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="userid" HeaderText="代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:TemplateColumn HeaderText="外审单位一"><ItemTemplate><asp:Label id="lblwsdw1" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外审单位二"><ItemTemplate><asp:Label id="lblwsdw2" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="外审单位三"><ItemTemplate><asp:Label id="lblwsdw3" runat="server" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
