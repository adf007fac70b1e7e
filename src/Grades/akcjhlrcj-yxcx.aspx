<%@ Page Language="C#" AutoEventWireup="false" Inherits="Gmis.Grades.akcjhlrcj_yxcx" %>
<html><head><title>按培养计划成绩查询(院系)</title></head>
<body>
<form id="Form1" method="post" runat="server">
院系:<asp:DropDownList id="drpyx" runat="server" AutoPostBack="True" />
任课教师:<asp:DropDownList id="drprkjs" runat="server" AutoPostBack="True" />
课程:<asp:DropDownList id="drpkc" runat="server" /> 年级:<asp:DropDownList id="drpnj" runat="server" />
<asp:DropDownList id="drpxq" runat="server" Visible="False" /><asp:DropDownList id="droxq" runat="server" Visible="False" />
<input id="cmdQuery" type="image" alt="查询" runat="server" />
课程:<asp:Label id="lblkcm" runat="server" /><asp:Label id="lblkcmc" runat="server" />
<asp:Label id="lblNum" runat="server" /> <asp:HyperLink id="lnkExit" runat="server" NavigateUrl="javascript:history.back()">返回</asp:HyperLink>
<asp:DataGrid id="dgData" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="xh" HeaderText="学号" />
<asp:BoundColumn DataField="xm" HeaderText="姓名" />
<asp:BoundColumn DataField="kcbh" HeaderText="课程编号" />
<asp:BoundColumn DataField="kcmc" HeaderText="课程名称" />
<asp:BoundColumn DataField="kcxf" HeaderText="学分" />
<asp:BoundColumn DataField="xwk1" HeaderText="学位课" />
<asp:BoundColumn DataField="xxxq" HeaderText="修读学期" />
<asp:BoundColumn DataField="term" HeaderText="学期" />
<asp:BoundColumn DataField="cj" HeaderText="成绩" />
<asp:BoundColumn DataField="bz" HeaderText="备注" />
</Columns>
</asp:DataGrid>
</form>
</body></html>
