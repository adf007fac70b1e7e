<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.CourseAssignmentListPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>重点学科学科队伍</title></head>
<body>
<form id="Form1" method="post" runat="server">
重点学科:<asp:DropDownList id="CourseDropDownList" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="csny" HeaderText="出生年月" />
<asp:BoundColumn DataField="xlxw" HeaderText="学历、学位" />
<asp:BoundColumn DataField="zc" HeaderText="职称" />
<asp:BoundColumn DataField="yjfx" HeaderText="研究方向" />
<asp:BoundColumn DataField="lxdh" HeaderText="联系电话" />
<asp:BoundColumn DataField="email" HeaderText="Email" />
<asp:BoundColumn DataField="ys" HeaderText="院士" />
<asp:BoundColumn DataField="bd" HeaderText="博导" />
<asp:BoundColumn DataField="sd" HeaderText="硕导" />
<asp:BoundColumn DataField="xkfzr" HeaderText="学科负责人" />
<asp:BoundColumn DataField="fxfzr" HeaderText="方向负责人" />
<asp:BoundColumn DataField="xkzjz" HeaderText="学科专家组" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton4" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
