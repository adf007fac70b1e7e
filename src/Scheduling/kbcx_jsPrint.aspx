<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kbcx_jsPrint" %>
<html>
<head><title>课表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lbltitle" runat="server" /></h3>
<asp:Label id="lblskrq" runat="server" />
<asp:DataGrid id="DataGrid1" runat="server" AutoGenerateColumns="False" />
<asp:Label id="Label1" runat="server" Visible="False">未排上课时间的班级</asp:Label>
<asp:DataGrid id="Datagrid2" runat="server" AutoGenerateColumns="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程" />
<asp:BoundColumn DataField="zjjs" HeaderText="主讲教师" />
<asp:BoundColumn DataField="skdd" HeaderText="上课地点" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
</Columns>
</asp:DataGrid>
上午:<asp:DataList id="dgListSw" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %> <%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate></asp:DataList>
下午:<asp:DataList id="dgListXw" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %> <%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate></asp:DataList>
晚上:<asp:DataList id="dgListWs" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %> <%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate></asp:DataList>
</form>
</body>
</html>
