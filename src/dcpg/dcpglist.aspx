<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.dcpglist" %>
<html><head><title>调查管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>调查管理</h3>
开始时间 <asp:TextBox id="kssj" runat="server" /> 结束时间 <asp:TextBox id="jssj" runat="server" /> <input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server">新建调查</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server" Visible="False">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="dcid" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="dcid" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="dcmc" HeaderText="调查名称" DataNavigateUrlField="dcid" DataNavigateUrlFormatString="dcpgedit.aspx?id={0}" />
<asp:BoundColumn DataField="dccs" HeaderText="参加次数" />
<asp:BoundColumn DataField="dclbid" HeaderText="类别" />
<asp:BoundColumn DataField="dcsx" HeaderText="状态" />
<asp:BoundColumn DataField="dckssj" HeaderText="开始时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcjssj" HeaderText="结束时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcsyxs" HeaderText="显示结果" />
<asp:HyperLinkColumn Text="结果" HeaderText="结果" DataNavigateUrlField="dcid" DataNavigateUrlFormatString="SurveyDetail.aspx?dcid={0}" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="linkDel" runat="server" CommandName="Delete" CausesValidation="False">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
