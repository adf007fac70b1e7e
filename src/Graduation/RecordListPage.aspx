<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Graduation.RecordListPage" %>
<html><head><title>留学过程信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
时间:<asp:TextBox id="txtFDate" runat="server" />至<asp:TextBox id="txtTDate" runat="server" />
<asp:DropDownList id="dropKeyword" runat="server"><asp:ListItem Value="1">编号</asp:ListItem><asp:ListItem Value="2">课题名称</asp:ListItem></asp:DropDownList><asp:TextBox id="txtKeyword" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" /> <asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton>
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblRightID" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="XH">
<Columns>
<asp:HyperLinkColumn DataTextField="XH" DataNavigateUrlField="XH" DataNavigateUrlFormatString="TrainingRecordEditPage.aspx?id={0}" HeaderText="编号" />
<asp:BoundColumn DataField="XM" HeaderText="姓名" />
<asp:BoundColumn DataField="DW" HeaderText="单位" />
<asp:BoundColumn DataField="KTMC" HeaderText="课题名称" />
<asp:BoundColumn DataField="LXLB" HeaderText="类别" />
<asp:BoundColumn DataField="SJ" HeaderText="时间" DataFormatString="{0:yyyy-MM-dd}" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
