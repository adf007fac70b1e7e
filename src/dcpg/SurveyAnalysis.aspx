<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.dcpg.SurveyAnalysis" %>
<html><head><title>调查结果分析</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>调查结果分析</h3>
类别 <asp:DropDownList id="ddlSurveyCategory" runat="server" AutoPostBack="True"></asp:DropDownList>
种类 <asp:DropDownList id="ddlSurveyType" runat="server" AutoPostBack="True"></asp:DropDownList>
名称 <asp:DropDownList id="ddlSurveyName" runat="server" AutoPostBack="True"></asp:DropDownList>
<input type="image" id="cmdQuery" runat="server" alt="查询" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server" Visible="False">添加</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="dcid" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="dcid" HeaderText="编号" />
<asp:BoundColumn DataField="dclx" HeaderText="种类" />
<asp:BoundColumn DataField="dcmc" HeaderText="调查名称" />
<asp:BoundColumn DataField="dccs" HeaderText="参加次数" />
<asp:BoundColumn DataField="dclbid" HeaderText="类别" />
<asp:BoundColumn DataField="dcsx" HeaderText="状态" />
<asp:BoundColumn DataField="dckssj" HeaderText="开始时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcjssj" HeaderText="结束时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dcsyxs" HeaderText="显示结果" />
<asp:BoundColumn DataField="px" HeaderText="参加人次" />
<asp:HyperLinkColumn Text="查看" HeaderText="结果" DataNavigateUrlField="dcid" DataNavigateUrlFormatString="SurveyDetail.aspx?dcid={0}" Target="_blank" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
