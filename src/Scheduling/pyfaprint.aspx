<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.pyfaprint" %>
<html>
<head><title>培养方案</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server" /></h3>
<table>
<tr><td><asp:Label id="xkml" runat="server">学科门类</asp:Label></td><td><asp:Label id="lblml" runat="server" /></td></tr>
<tr><td><asp:Label id="xkdm" runat="server">一级学科代码</asp:Label></td><td><asp:Label id="lblyjxkdm" runat="server" /></td>
<td><asp:Label id="lblxkmc" runat="server">名称</asp:Label></td><td><asp:Label id="lblyjxkmc" runat="server" /></td></tr>
<tr><td><asp:Label id="ejxkdm" runat="server">二级学科代码</asp:Label></td><td><asp:Label id="lblejxkdm" runat="server" /></td>
<td><asp:Label id="ejxkmc" runat="server">名称</asp:Label></td><td><asp:Label id="lblleft" runat="server">(</asp:Label><asp:Label id="lblejxkmc" runat="server" /><asp:Label id="lblright" runat="server">)</asp:Label></td></tr>
</table>
<p>一、培养目标<br /><asp:Label id="lblpymb" runat="server" /></p>
<p>二、研究方向<br /><asp:Label id="lblyjfx" runat="server" /></p>
<p>三、学习年限<br /><asp:Label id="lblxxnx" runat="server" /></p>
<p>四、培养方式<br /><asp:Label id="lblpyfs" runat="server" /></p>
<p>五、课程设置</p>
<asp:DataList id="dgkclx" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "kclb") %></ItemTemplate></asp:DataList>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kclx" HeaderText="课程类型" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxs" HeaderText="学时" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kksj" HeaderText="开课学期" />
<asp:BoundColumn DataField="skfs" HeaderText="授课方式" />
<asp:BoundColumn DataField="ksfs" HeaderText="考试方式" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
<asp:BoundColumn DataField="kclxcount" Visible="False" />
<asp:BoundColumn DataField="zunumcount" Visible="False" />
<asp:BoundColumn DataField="zu" Visible="False" />
<asp:BoundColumn DataField="zunum1" Visible="False" />
<asp:BoundColumn DataField="zunum2" Visible="False" />
<asp:BoundColumn DataField="sm" Visible="False" />
</Columns>
</asp:DataGrid>
<p>六、培养环节<br /><asp:Label id="lblpyhj" runat="server" /></p>
<p>七、补充说明<br /><asp:Label id="lblbdsm" runat="server" /></p>
<asp:DataList id="dgList" runat="server" Visible="False" />
</form>
</body>
</html>
