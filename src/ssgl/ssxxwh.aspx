<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.ssgl.DormitoryListPage" %>
<html><head><title>宿舍信息维护</title></head>
<body>
<form id="Form1" method="post" runat="server">
宿舍编号或地址 <asp:TextBox id="txtssbhdz" runat="server" /> <input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" DataKeyField="id">
<Columns>
<asp:HyperLinkColumn HeaderText="宿舍编号" DataTextField="ssbh" DataNavigateUrlField="id" DataNavigateUrlFormatString="ssxxwhedit.aspx?id={0}&amp;Action=edit" />
<asp:BoundColumn DataField="ssdz" HeaderText="宿舍地址" />
<asp:BoundColumn DataField="sslmc" HeaderText="宿舍楼" />
<asp:BoundColumn DataField="sslb" HeaderText="宿舍类别" />
<asp:BoundColumn DataField="fybz" HeaderText="费用标准" />
<asp:BoundColumn DataField="rnrs" HeaderText="容纳人数" />
<asp:BoundColumn DataField="ssdh" HeaderText="宿舍电话" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
</form>
</body></html>
