<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkjf" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>重点学科经费</title></head>
<body>
<form id="Form1" method="post" runat="server">
重点学科:<asp:DropDownList id="drpzdxk" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="dwjf" HeaderText="到位经费" />
<asp:BoundColumn DataField="bkrq" HeaderText="拨款日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="jfly" HeaderText="经费来源" />
<asp:BoundColumn DataField="nd" HeaderText="年度" />
<asp:BoundColumn DataField="jbr" HeaderText="经办人" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
