<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Scheduling.kbcx_yx" %>
<html>
<head><title>院系课表查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="drpxq" runat="server" /> 院系:<asp:DropDownList id="drpyx" runat="server" />
<asp:RadioButton id="Rd1" runat="server" GroupName="view" Text="课表" Checked="True" AutoPostBack="True" />
<asp:RadioButton id="Rd2" runat="server" GroupName="view" Text="列表" AutoPostBack="True" />
<asp:ImageButton id="btnSearch" runat="server" AlternateText="查询" />
<asp:LinkButton id="Linkbutton1" runat="server">课表打印</asp:LinkButton>
<asp:LinkButton id="Linkbutton2" runat="server">列表打印</asp:LinkButton>
<asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:Label id="lblNum" runat="server" />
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
<asp:Label id="Label2" runat="server" Visible="False">集中排课的班级</asp:Label>
<asp:DataGrid id="Datagrid3" runat="server" AutoGenerateColumns="False" Visible="False">
<Columns>
<asp:BoundColumn DataField="bjmc" HeaderText="班级" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程" />
<asp:BoundColumn DataField="zjjs" HeaderText="主讲教师" />
<asp:BoundColumn DataField="skdd" HeaderText="上课地点" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
</Columns>
</asp:DataGrid>
<asp:DataGrid id="dgData4" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="bjmc" HeaderText="班级名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="kczxs" HeaderText="学时" />
<asp:BoundColumn DataField="zjjsmc" HeaderText="主讲教师" />
<asp:BoundColumn DataField="jsdz" HeaderText="教室" />
<asp:BoundColumn DataField="sksj" HeaderText="上课时间" />
<asp:BoundColumn DataField="kkfs" HeaderText="开课方式" />
<asp:BoundColumn DataField="xkrs" HeaderText="选课人数" />
</Columns>
</asp:DataGrid>
上午:<asp:DataList id="dgListSw" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %> <%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate></asp:DataList>
下午:<asp:DataList id="dgListXw" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %> <%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate></asp:DataList>
晚上:<asp:DataList id="dgListWs" runat="server" RepeatDirection="Horizontal"><ItemTemplate><%# DataBinder.Eval(Container.DataItem, "mc") %> <%# DataBinder.Eval(Container.DataItem, "sj") %></ItemTemplate></asp:DataList>
</form>
</body>
</html>
