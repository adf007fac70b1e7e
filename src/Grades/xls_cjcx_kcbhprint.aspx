<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.xls_cjcx_kcbhprint" %>
<html><head><title>课程选修学生成绩表</title></head>
<body>
<form id="Form1" method="post" runat="server">
学期:<asp:DropDownList id="droxq" runat="server" /> 课程:<asp:DropDownList id="drpkc" runat="server" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="cmdRefresh" runat="server">刷新</asp:LinkButton> <asp:LinkButton id="linkPrint" runat="server">打印</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" SortExpression="xm" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" SortExpression="cj" />
<asp:BoundColumn DataField="xwk1" HeaderText="学位课" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="cjsx" HeaderText="成绩属性" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
