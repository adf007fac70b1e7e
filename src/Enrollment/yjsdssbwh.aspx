<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Enrollment.yjsdssbwh" %>
<%@ Register TagPrefix="uc1" TagName="SeachSel" Src="../SeachSel.ascx" %>
<html><head><title>导师申报维护</title></head>
<body><form id="Form1" method="post" runat="server">
<b>导师申报维护</b> <asp:Label id="lblRightID" runat="server" /><br>
<uc1:SeachSel id="SeachSel1" runat="server" /> <uc1:SeachSel id="SeachSel2" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="14" DataKeyField="dsbh">
<Columns>
<asp:BoundColumn DataField="dsbh" HeaderText="导师编号" />
<asp:BoundColumn DataField="dsxm" HeaderText="姓名" />
<asp:BoundColumn DataField="xbm" HeaderText="性别" />
<asp:BoundColumn DataField="YXSH" HeaderText="院系" />
<asp:BoundColumn DataField="sxm" HeaderText="所学专业" />
<asp:BoundColumn DataField="dslbm" HeaderText="导师类别" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form></body></html>
