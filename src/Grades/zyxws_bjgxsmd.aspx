<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.zyxws_bjgxsmd" %>
<html><head><title>专业学位不及格学生名单</title></head>
<body>
<form id="Form1" method="post" runat="server">
学生类别:<asp:DropDownList id="drpxslb" runat="server" /> 年级:<asp:DropDownList id="drpnj" runat="server" /> 院系:<asp:DropDownList id="drpyx" runat="server" /> 课程:<asp:DropDownList id="drpkc" runat="server" />
<asp:CheckBox id="chkbk" runat="server" Text="含已补考及格" AutoPostBack="True" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
<asp:LinkButton id="Linkbutton1" runat="server">打印</asp:LinkButton> <asp:LinkButton id="lnkToExcel" runat="server">导出</asp:LinkButton>
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False" AllowPaging="True" AllowSorting="True">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" SortExpression="xh" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="yxmc" HeaderText="院系" SortExpression="yxmc" />
<asp:BoundColumn DataField="zymc" HeaderText="专业" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" SortExpression="kcbh" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="termname" HeaderText="学期" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
