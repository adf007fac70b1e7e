<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.joindcpg" %>
<html><head><title>参加调查</title>
<script language="javascript">function joindcpg(id){window.open('dcindex.aspx?dcid='+id);}</script></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>参加调查</h3>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server" Visible="False">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="dcid" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="dcid" HeaderText="编号" />
<asp:BoundColumn DataField="dcmc" HeaderText="调查名称" />
<asp:BoundColumn DataField="dccs" HeaderText="参加次数" />
<asp:BoundColumn DataField="dclbid" HeaderText="类别" />
<asp:BoundColumn DataField="dcsx" HeaderText="状态" />
<asp:BoundColumn DataField="dckssj" HeaderText="开始时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcjssj" HeaderText="结束时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcsyxs" HeaderText="显示结果" />
<asp:TemplateColumn HeaderText="参加"><ItemTemplate><asp:LinkButton id="linkDel" runat="server" CausesValidation="False">参加</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
