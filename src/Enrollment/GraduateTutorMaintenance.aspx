<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.GraduateTutorMaintenance" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<%@ Register TagPrefix="uc1" TagName="SearchYx" Src="../SearchYx.ascx" %>
<html><head><title>导师在职维护</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师在职维护</b> <asp:Label id="lblRightID" runat="server" /><br>
<uc1:SearchYx id="SearchYx1" runat="server" />
<asp:RadioButtonList id="RadioButtonList1" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">在职</asp:ListItem><asp:ListItem Value="0">不在职</asp:ListItem></asp:RadioButtonList><br>
<uc1:SeachSel id="SeachSel1" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" DataKeyField="dsbh">
<PagerStyle Mode="NumericPages" />
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xbm" HeaderText="性别" />
<asp:BoundColumn DataField="yxsh" HeaderText="院系" />
<asp:BoundColumn DataField="sxm" HeaderText="所属单位" />
<asp:BoundColumn DataField="sfzg" HeaderText="在职" />
<asp:TemplateColumn HeaderText="导师类别"><ItemTemplate><%# ReturnValue(DataBinder.Eval(Container.DataItem, "dslbm").ToString()) %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Update" /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
