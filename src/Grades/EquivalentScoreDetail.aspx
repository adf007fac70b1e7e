<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.EquivalentScoreDetail" %>
<html><head><title>同等学力生成绩列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="StudentNameLabel" runat="server" />成绩 <asp:Label id="lblNum" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="LinkButton2" runat="server">关闭</asp:LinkButton>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" SortExpression="kcbh" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" SortExpression="kcmc" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="gghcj" HeaderText="规格化成绩" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xwk" HeaderText="学位课" SortExpression="xwk" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
