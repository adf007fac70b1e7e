<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.DesignatedCourses.zdxkjbxx_xkddqk_view" %>
<html><head><title>重点学科学科队伍</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblNum" runat="server" />
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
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
</Columns>
</asp:DataGrid>
</form>
</body></html>
