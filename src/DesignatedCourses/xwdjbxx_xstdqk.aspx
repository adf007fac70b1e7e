<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.xwdjbxx_xstdqk" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学位点学术团队情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
学位点:<asp:DropDownList id="drpxwd" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="yjfx" HeaderText="研究方向" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="csny" HeaderText="出生年月" />
<asp:BoundColumn DataField="szxy" HeaderText="所在学院" />
<asp:BoundColumn DataField="zc" HeaderText="职称" />
<asp:BoundColumn DataField="xl" HeaderText="学历" />
<asp:BoundColumn DataField="xw" HeaderText="学位" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton4" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
