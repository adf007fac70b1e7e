<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.OnlineResultEntryPage" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>博导外审结果录入</title>
<script type="text/javascript">function ItemNumKeyPress() { if (event.keyCode < 48 || event.keyCode > 57) event.returnValue = false; }</script></head>
<body><form id="Form1" method="post" runat="server">
<b>博导外审结果录入</b> <asp:Label id="lblNum" runat="server" /><br>
<uc1:SearchYx id="SearchYx1" runat="server" />
<span style="display:none"><uc1:SearchYxZy id="SearchYxZy1" runat="server" /><uc1:SearchNj id="SearchNj1" runat="server" /><asp:TextBox id="txtxh" runat="server" /><asp:Label id="lblcjv" runat="server" /><asp:Label id="lblcj" runat="server" /></span>
年度:<asp:DropDownList id="drpnd" runat="server" AutoPostBack="True" />
姓名:<asp:TextBox id="txtxm" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">保存</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="userid" HeaderText="申请人代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="xb" HeaderText="性别" />
<asp:BoundColumn DataField="xsmc" HeaderText="院系" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:BoundColumn DataField="xw" HeaderText="最高学位" />
<asp:BoundColumn DataField="sqrq" HeaderText="申请日期" />
<asp:BoundColumn DataField="wsrs" HeaderText="外审人数" />
<asp:TemplateColumn HeaderText="同意"><ItemTemplate><asp:TextBox id="TextBox1" runat="server" Columns="4" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="不同意"><ItemTemplate><asp:TextBox id="TextBox2" runat="server" Columns="4" /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="弃权"><ItemTemplate><asp:TextBox id="TextBox3" runat="server" Columns="4" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
