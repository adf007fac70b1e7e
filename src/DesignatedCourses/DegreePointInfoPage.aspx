<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.DegreePointInfoPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html><head><title>学位点基本信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
专业:<asp:DropDownList id="drpzy" runat="server" /> <asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="cmdAdd" runat="server">添加</asp:LinkButton> <asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink> <asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="15" DataKeyField="id">
<PagerStyle Visible="False" />
<Columns>
<asp:BoundColumn DataField="id" HeaderText="序号" />
<asp:BoundColumn DataField="zydm" HeaderText="专业代码" />
<asp:BoundColumn DataField="zymc" HeaderText="专业名称" />
<asp:BoundColumn DataField="xkml" HeaderText="学科门类" />
<asp:BoundColumn DataField="lb" HeaderText="学位类别" />
<asp:BoundColumn DataField="pzsj" HeaderText="批准时间" />
<asp:BoundColumn DataField="yjfx" HeaderText="研究方向" />
<asp:BoundColumn DataField="yx" HeaderText="隶属院(系)" />
<asp:BoundColumn DataField="lxr" HeaderText="联系人" />
<asp:BoundColumn DataField="lxdh" HeaderText="联系电话" />
<asp:BoundColumn DataField="email" HeaderText="Email" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="btnEdit" runat="server" CommandName="Update">修改</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton1" runat="server" CommandName="Delete">删除</asp:LinkButton></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<webdiyer:AspNetPager id="pager" runat="server" />
</form>
</body></html>
