<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.bdsqjflr" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYxZy" Src="../SearchYxZy.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchNj" Src="../SearchNj.ascx" %>
<html><head><title>博导申请交费录入</title></head>
<body><form id="Form1" method="post" runat="server">
<b>博导申请交费录入</b> <asp:Label id="lblNum" runat="server" /><br>
<uc1:SearchYx id="SearchYx1" runat="server" />
<span style="display:none"><uc1:SearchYxZy id="SearchYxZy1" runat="server" /><uc1:SearchNj id="SearchNj1" runat="server" /><asp:TextBox id="txtxh" runat="server" /><asp:Label id="lblcjv" runat="server" /><asp:Label id="lblcj" runat="server" /></span>
年度:<asp:DropDownList id="drpnd" runat="server" AutoPostBack="True" />
姓名:<asp:TextBox id="txtxm" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="LinkButton1" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="cmdprint" runat="server">打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="userid">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn HeaderText="序号" />
<asp:BoundColumn DataField="userid" HeaderText="申请人代码" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="sqxkzymc" HeaderText="申请学科专业" />
<asp:TemplateColumn HeaderText="转账账号"><ItemTemplate><asp:TextBox id="txtzzzh" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "dszh") %>' /></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="金额"><ItemTemplate><asp:TextBox id="txtje" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "je") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
